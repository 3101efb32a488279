using OBTAVEL;

/// <summary>
/// The win and loss tunes, played in the music group.
/// </summary>
public static class SoundMusicController
{
    public static void PlayWin()
    {
        AudioController.PlaySound("win", StreamGroup.MUSIC);
    }

    public static void PlayLoose()
    {
        AudioController.PlaySound("loose", StreamGroup.MUSIC);
    }
}
