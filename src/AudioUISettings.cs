/// <summary>The sound settings: music and sound-effect volumes on a 0–10 scale.</summary>
public static class AudioUISettings
{
    public static void SetMusicVolume(int volume)
    {
        PlaySound.MusicVolume = volume / 10f;
    }

    public static void SetSFXVolume(int volume)
    {
        PlaySound.Volume3D = volume / 10f;
    }
}
