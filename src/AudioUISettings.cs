/// <summary>The settings' sound volumes, 0 to 10: music, and the effects (2D and 3D).</summary>
public static class AudioUISettings
{
    public static void SetMusicVolume(int volume)
    {
        if (Sound.SoundManager.main != null)
        {
            Sound.SoundManager.main.MusicVolume = volume / 10f;
        }
    }

    public static void SetSFXVolume(int volume)
    {
        if (Sound.SoundManager.main != null)
        {
            Sound.SoundManager.main.Volume2D = volume / 10f;
            Sound.SoundManager.main.Volume3D = volume / 10f;
        }
    }
}
