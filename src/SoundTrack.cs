using System.Collections;
using UnityEngine;

/// <summary>
/// One sound on its own object: plays a clip after a delay from an offset, then reports through
/// destroy_action and removes itself.
/// </summary>
public class SoundTrack : MonoBehaviour
{
    public delegate void DestroyAction(SoundTrack track, bool atEndOfSound, float offset, AudioClip _clip);
    public DestroyAction destroy_action;

    public AudioSource AudioSrc;

    public static SoundTrack PlaySound(AudioClip _clip, float _volume, float _pitch, float _delay, float _offset)
    {
        SoundTrack track = new GameObject("SoundTrack " + _clip.name).AddComponent<SoundTrack>();
        track.AudioSrc = track.gameObject.AddComponent<AudioSource>();
        track.AudioSrc.clip = _clip;
        track.AudioSrc.volume = _volume;
        track.AudioSrc.pitch = _pitch;
        track.StartCoroutine(track.Play(_delay, _offset));
        return track;
    }

    IEnumerator Play(float _delay, float _offset)
    {
        if (_delay > 0)
        {
            yield return new WaitForSeconds(_delay);
        }
        AudioSrc.Play();
        AudioSrc.time = _offset;
        float startTime = Time.unscaledTime;

        yield return new WaitWhile(() => AudioSrc.isPlaying);

        // A sound stopped early ends before its remaining length has passed.
        bool atEndOfSound = Time.unscaledTime - startTime >= (AudioSrc.clip.length - _offset) / AudioSrc.pitch;
        if (destroy_action != null)
        {
            destroy_action(this, atEndOfSound, _offset, AudioSrc.clip);
        }
        Destroy(gameObject);
    }
}
