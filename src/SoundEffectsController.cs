using UnityEngine;

/// <summary>
/// The level's sound player: voice lines through Talker, and single effects by name from
/// Resources/Sounds.
/// </summary>
public class SoundEffectsController : Talker
{
    public static SoundEffectsController instance;

    void Awake()
    {
        instance = this;
    }

    public static AudioClip SelectSingle(string _name)
    {
        return Resources.Load<AudioClip>("Sounds/" + _name);
    }

    /// <summary>
    /// Nothing plays while effects are muted or the clip is missing.
    /// </summary>
    public void Play(string _name, float _volume)
    {
        AudioClip clip = SelectSingle(_name);
        if (StaticParams.isSound && clip)
        {
            SoundTrack.PlaySound(clip, _volume, 1f, 0f, 0f);
        }
    }

    public bool IsPlayingSoundNow(string _name)
    {
        foreach (SoundTrack track in FindObjectsOfType<SoundTrack>())
        {
            if (track.AudioSrc.isPlaying && track.AudioSrc.clip.name == _name)
            {
                return true;
            }
        }
        return false;
    }
}
