/*
 * Tests the sound manager through the PlaySound calls the game uses. It covers 2D sounds on the
 * manager's own source, 3D sounds on a player's source, the mute and music-ban switches, and the
 * clip cache timeout. The constructor adds a SoundManager and writes a WAV and an MP3 under the
 * persistent path, which is where the sound paths below are read from. The explicit Dispose
 * empties the BGM list, so music added by one test does not carry into the next, and then calls
 * Dispose for the rest of the teardown.
 */
using System;
using System.Diagnostics;
using System.IO;
using Sound;
using UnityEngine;
using Xunit;

/// <summary>The sound manager of the first scene, reached through PlaySound as the game's code does.</summary>
public class SoundTests : Scene, IDisposable
{
    readonly SoundManager manager;

    public SoundTests()
    {
        manager = new GameObject("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>();
        Directory.CreateDirectory(Path.Combine(persistent, "sounds"));
        // A 16-bit mono WAV of 4 samples, and a 1 s MP3 (128 kbit/s frames at 44.1 kHz, silent).
        var wav = new MemoryStream();
        var w = new BinaryWriter(wav);
        w.Write("RIFF".ToCharArray()); w.Write(44); w.Write("WAVEfmt ".ToCharArray()); w.Write(16);
        w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
        // The four samples are written after the data chunk's size of 8 bytes, two bytes each.
        w.Write("data".ToCharArray()); w.Write(8); w.Write((short)0); w.Write((short)16384); w.Write((short)-16384); w.Write((short)0);
        File.WriteAllBytes(Path.Combine(persistent, "sounds", "click.wav"), wav.ToArray());
        var mp3 = new byte[16000];
        mp3[0] = 0xff; mp3[1] = 0xfb; mp3[2] = 0x90;
        File.WriteAllBytes(Path.Combine(persistent, "sounds", "step.mp3"), mp3);
    }

    void IDisposable.Dispose()
    {
        SoundURLConfig.Instance.BGM.Clear();
        Dispose();
    }

    static void Frames(int n)
    {
        Player.Run(n, 10);
    }

    [Fact]
    public void A2DSoundReplacesItsSourceAndA3DSoundPlaysOnTheCallers()
    {
        PlaySound.Play2DSound("sounds/click.wav");
        var source = manager.GetComponentInChildren<AudioSource>();
        Assert.True(PlaySound.IsPlaying("sounds/click.wav"));
        // Sample 1 was written as 16384; divided by 32768 for a 16-bit clip, it gives the 0.5 read
        // back here.
        Assert.Equal(0.5f, GetSample(source.clip, 1));

        var other = AudioClip.Create("other", 10, 1, 8000, false);
        // Playing a clip under a path that is already playing reuses the one source: the clip is
        // swapped, no child is added, and the source stays fully 2D.
        PlaySound.Play2DSound(other, "sounds/click.wav");
        Assert.Equal(1, manager.transform.childCount);
        Assert.Same(other, source.clip);
        Assert.Equal(0, source.spatialBlend);

        var characters = new GameObject("CharacterManager", typeof(CharacterManager));
        // The avatar is named after id 7 under a CharacterManager, which is how Play3DSound(7,
        // ...) is expected to reach it and its AudioSource.
        var avatar = new GameObject("7", typeof(ZenretecPlayer), typeof(AudioSource));
        avatar.transform.SetParent(characters.transform);
        PlaySound.Play3DSound(7, "sounds/step.mp3");
        var voice = avatar.GetComponent<AudioSource>();
        Assert.True(PlaySound.IsPlaying(7, "sounds/step.mp3"));
        Assert.Equal(1f, voice.clip.length, 2);
        Assert.Equal(1, voice.spatialBlend);
        Assert.Equal(8, voice.maxDistance);
        // The 3D sound adds no source to the manager.
        Assert.Equal(1, manager.transform.childCount);
        Assert.False(PlaySound.IsPlaying(8, "sounds/step.mp3"));
    }

    static float GetSample(AudioClip clip, int i)
    {
        var data = new float[clip.samples];
        clip.GetData(data, 0);
        return data[i];
    }

    [Fact]
    public void MuteAndMusicBanSilenceAndRestore()
    {
        SoundURLConfig.Instance.BGM.Add("sounds/step.mp3");
        PlaySound.ChangeBGMId();
        PlaySound.PlayBGSound();
        Assert.True(PlaySound.IsPlayingMusic("sounds/step.mp3"));

        var chat = new GameObject("ChatVoice");
        // Forbidding play silences music after a frame and blocks 2D sounds, unless the third
        // argument of Play2DSound is true.
        SoundManager.SetForbidPlay(chat);
        Frames(1);
        Assert.False(PlaySound.IsPlayingMusic("sounds/step.mp3"));
        PlaySound.Play2DSound("sounds/click.wav");
        Assert.False(PlaySound.IsPlaying("sounds/click.wav"));
        PlaySound.Play2DSound("sounds/click.wav", false, true);
        Assert.True(PlaySound.IsPlaying("sounds/click.wav"));

        var video = new GameObject("Video");
        SoundManager.SetBanBgMusicPlay(video);
        // With the ban still set, lifting the forbid alone does not bring the music back.
        SoundManager.RemoveForbidPlay("ChatVoice");
        Assert.False(PlaySound.IsPlayingMusic("sounds/step.mp3"));
        SoundManager.RemoveBanBgMusicPlay("Video");
        Assert.True(PlaySound.IsPlayingMusic("sounds/step.mp3"));
        PlaySound.Play2DSound("sounds/step.mp3");
        Assert.True(PlaySound.IsPlaying("sounds/step.mp3"));
    }

    [Fact]
    public void TheClipCacheDropsAClipAfterItsTimeOut()
    {
        // A 0.05 s timeout lets the cache expire within a few frames.
        manager.recordTimeOut = 0.05f;
        PlaySound.Play2DSound("sounds/click.wav");
        // With the file gone, the clip can only come from the cache, so CheckAudioClip turning
        // false shows that the cache dropped it.
        File.Delete(Path.Combine(persistent, "sounds", "click.wav"));
        AudioClip clip = null;
        Assert.True(manager.CheckAudioClip(ref clip, "sounds/click.wav"));

        var clock = Stopwatch.StartNew();
        while (manager.CheckAudioClip(ref clip, "sounds/click.wav"))
        {
            Assert.True(clock.Elapsed.TotalSeconds < 5, "the clip stayed cached");
            Frames(1);
        }
        Assert.Null(clip);
    }

    [Fact]
    public void AKeyRunsItsHandlerThenTheClickSound()
    {
        // The click sound is read from BUTTON_CLICK_PATH under the persistent path, so the test
        // WAV is copied there.
        File.Copy(Path.Combine(persistent, "sounds", "click.wav"), Path.Combine(persistent, SoundURLConfig.Instance.BUTTON_CLICK_PATH));
        var key = new GameObject("A", typeof(UnityEngine.UI.Button), typeof(keyboardButton)).GetComponent<keyboardButton>();
        GameObject pressed = null;
        key.SetButton(go => pressed = go);
        // One click runs the handler with the key's own GameObject and then plays the click sound.
        key.button.onClick.Invoke();
        Assert.Same(key.gameObject, pressed);
        Assert.True(PlaySound.IsPlaying(SoundURLConfig.Instance.BUTTON_CLICK_PATH));
    }
}
