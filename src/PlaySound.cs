/*
 * Wraps Sound.SoundManager.main behind static calls for 2D effects, music and 3D positional sound;
 * nearly every call first checks that the manager exists and otherwise does nothing, returns
 * false, or returns 1f. Background music is picked by index into SoundURLConfig.Instance.BGM,
 * stored in PlayingBGMId, so ChangeBGMId sets the track that a later PlayBGSound starts. Starting
 * and stopping background music also starts and stops the looping fountain on FountainASource,
 * which must be assigned elsewhere for that to happen. Per-character sound goes through
 * CharacterManager by id to the AudioSource on that ZenretecPlayer.
 */
using System;
using System.Collections;

public class PlaySound {
	/// <summary>
	/// Index into SoundURLConfig.Instance.BGM; written by ChangeBGMId and read by PlayBGSound,
	/// which skips playback when the value is outside the list.
	/// </summary>
	public static int PlayingBGMId;

	public static int zenretecVoiceId;

	public static int commanderVoiceId;

	/// <summary>
	/// Shared source for the looping fountain sound; while it is null, PlayFountain and
	/// StopFountain do nothing.
	/// </summary>
	public static UnityEngine.AudioSource FountainASource;

	/// <summary>
	/// Asks only about 2D effects started by path; false when no manager exists.
	/// </summary>
	public static bool IsPlaying (string path) {
		return Sound.SoundManager.main != null && Sound.SoundManager.main.IsPlaying2DSFX (path);
	}
	/// <summary>
	/// Runs when any PlaySound instance is collected and clears the static field, so every caller
	/// loses the fountain source.
	/// </summary>
	~PlaySound() {
		FountainASource = null;
	}
	public static bool IsPlayingMusic (string path) {
		return Sound.SoundManager.main != null && Sound.SoundManager.main.IsPlayingMusic (path);
	}

	public static bool IsPlaying (UnityEngine.AudioSource audioSource, string path) {
		return Sound.SoundManager.main != null && Sound.SoundManager.main.IsPlaying (audioSource, path);
	}

	/// <summary>
	/// Returns false when the manager is missing, no player has this id, or that player has no
	/// AudioSource.
	/// </summary>
	public static bool IsPlaying (int id, string path) {
		if (Sound.SoundManager.main != null) {
			ZenretecPlayer zenretecPlayer = CharacterManager.main.GetZenretecPlayer (id);

			if (zenretecPlayer != null && zenretecPlayer.GetComponent<UnityEngine.AudioSource>() != null)
				return Sound.SoundManager.main.IsPlaying (zenretecPlayer.GetComponent<UnityEngine.AudioSource>(), path);
		}

		return false;
	}

	/// <summary>
	/// The int overload of UnityEngine.Random.Range excludes the upper bound, so with 3 tracks the
	/// result is 0, 1 or 2; with an empty list it yields 0, which PlayBGSound then rejects as out
	/// of range.
	/// </summary>
	public static void ChangeBGMId () {
		if (SoundURLConfig.Instance.BGM != null) {
			PlaySound.PlayingBGMId = UnityEngine.Random.Range (0, SoundURLConfig.Instance.BGM.Count);
			return;
		}

		PlaySound.PlayingBGMId = 0;
	}

	/// <summary>
	/// The fountain is started before the BGM check, so it plays even when the list is missing.
	/// </summary>
	public static void PlayBGSound () {
		PlaySound.PlayFountain ();

		if (SoundURLConfig.Instance.BGM == null) {
			UnityEngine.Debug.LogError ("PlayBGSound BGM is null!!!!!");
			return;
		}

		// Bounds check on the stored index, e.g. an index of 3 with 3 tracks plays nothing.
		if (0 <= PlaySound.PlayingBGMId && SoundURLConfig.Instance != null && SoundURLConfig.Instance.BGM != null && PlaySound.PlayingBGMId < SoundURLConfig.Instance.BGM.Count) {
			string bgmPath = SoundURLConfig.Instance.BGM[PlaySound.PlayingBGMId];

			// Starts the track looped only if it is not already playing and BanBgMusicDic is
			// empty; any entry there holds the music off.
			if (!PlaySound.IsPlayingMusic (bgmPath) && Sound.SoundManager.main != null && 0 == Sound.SoundManager.BanBgMusicDic.Count)
				Sound.SoundManager.main.PlayMusicSound (bgmPath, true);
		}
	}

	/// <summary>
	/// Loops the tutorial track unless it is already playing.
	/// </summary>
	public static void PlayTutorialBGSound () {
		if (!PlaySound.IsPlayingMusic (SoundURLConfig.Instance.TUTORIAL_TUTORIALBGM) && Sound.SoundManager.main != null)
			Sound.SoundManager.main.PlayMusicSound (SoundURLConfig.Instance.TUTORIAL_TUTORIALBGM, true);
	}

	/// <summary>
	/// Stops the fountain, then every BGM track that reports playing, not only the one at
	/// PlayingBGMId.
	/// </summary>
	public static void StopBGSound () {
		PlaySound.StopFountain ();

		if (SoundURLConfig.Instance.BGM == null) {
			UnityEngine.Debug.LogError ("StopBGSound BGM is null!!!!!");
			return;
		}

		// Manual enumeration with disposal in finally, matching what foreach does over the list.
		IEnumerator enumerator = SoundURLConfig.Instance.BGM.GetEnumerator ();

		try {
			while (enumerator.MoveNext ()) {
				string bgmPath = (string)enumerator.Current;

				if (PlaySound.IsPlayingMusic (bgmPath) && Sound.SoundManager.main != null)
					Sound.SoundManager.main.StopMusic (bgmPath);
			}
		} finally {
			IDisposable disposable = enumerator as IDisposable;

			if (disposable != null)
				disposable.Dispose ();
		}
	}

	public static void StopTutorialBGSound () {
		if (PlaySound.IsPlayingMusic (SoundURLConfig.Instance.TUTORIAL_TUTORIALBGM) && Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopMusic (SoundURLConfig.Instance.TUTORIAL_TUTORIALBGM);
	}

	/// <summary>
	/// Each of the three storyboard tracks is checked and stopped on its own, so any mix of them
	/// playing is covered.
	/// </summary>
	public static void StopStoryBoardBGSound () {
		if (PlaySound.IsPlayingMusic (SoundURLConfig.Instance.STORYBOARD_BGM1) && Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopMusic (SoundURLConfig.Instance.STORYBOARD_BGM1);
		if (PlaySound.IsPlayingMusic (SoundURLConfig.Instance.STORYBOARD_BGM2) && Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopMusic (SoundURLConfig.Instance.STORYBOARD_BGM2);
		if (PlaySound.IsPlayingMusic (SoundURLConfig.Instance.STORYBOARD_BGM3) && Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopMusic (SoundURLConfig.Instance.STORYBOARD_BGM3);
	}

	/// <summary>
	/// The already-playing test uses the 2D check by path, while StopFountain asks about
	/// FountainASource itself.
	/// </summary>
	public static void PlayFountain () {
		if (PlaySound.FountainASource != null && !PlaySound.IsPlaying (SoundURLConfig.Instance.FOUNTAIN))
			PlaySound.Play3DSound (SoundURLConfig.Instance.FOUNTAIN, PlaySound.FountainASource, true);
	}

	private static void StopFountain () {
		if (PlaySound.FountainASource != null && PlaySound.IsPlaying (PlaySound.FountainASource, SoundURLConfig.Instance.FOUNTAIN))
			PlaySound.StopSound (PlaySound.FountainASource);
	}

	public static void PlaySoundShowPopup () {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Play2DSFXSound (SoundURLConfig.Instance.POP_UPS_PATH, false, false);
	}

	public static void PlaySoundClickButton () {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Play2DSFXSound (SoundURLConfig.Instance.BUTTON_CLICK_PATH, false, false);
	}

	public static void PlayMultiple2DSound (string path, bool isLoop = false) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.PlayMultiple2DSFXSound (path, isLoop);
	}

	public static void Play2DSound (string path, bool isLoop = false, bool isForcePlay = false) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Play2DSFXSound (path, isLoop, isForcePlay);
	}

	public static void PlayLocal2DSound (string path, bool isLoop = false, Sound.SounStyle style = Sound.SounStyle.sfx) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.PlayLocal2DSound (path, isLoop, style);
	}

	/// <summary>
	/// The flag string is passed to the manager first, ahead of the clip.
	/// </summary>
	public static void Play2DSound (UnityEngine.AudioClip audioClip, string flag, bool isloop = false, bool isForcePlay = false) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Play2DSFXSound (flag, audioClip, isloop, isForcePlay);
	}

	/// <summary>
	/// Replaces whatever clip the player's AudioSource held with this one before playing that
	/// source; nothing happens if the player or source is missing.
	/// </summary>
	public static void Play3DSound (int id, UnityEngine.AudioClip clip, bool isLoop = false) {
		if (Sound.SoundManager.main != null) {
			ZenretecPlayer zenretecPlayer = CharacterManager.main.GetZenretecPlayer (id);

			if (zenretecPlayer != null && zenretecPlayer.GetComponent<UnityEngine.AudioSource>() != null) {
				zenretecPlayer.GetComponent<UnityEngine.AudioSource>().clip = clip;
				Sound.SoundManager.main.Play3DSFXSound (zenretecPlayer.GetComponent<UnityEngine.AudioSource>(), isLoop);
			}
		}
	}

	/// <summary>
	/// Resolves the player's AudioSource and hands it to the path-based overload below.
	/// </summary>
	public static void Play3DSound (int id, string path, bool isLoop = false) {
		if (Sound.SoundManager.main != null) {
			ZenretecPlayer zenretecPlayer = CharacterManager.main.GetZenretecPlayer (id);

			if (zenretecPlayer != null && zenretecPlayer.GetComponent<UnityEngine.AudioSource>() != null)
				PlaySound.Play3DSound (path, zenretecPlayer.GetComponent<UnityEngine.AudioSource>(), isLoop);
		}
	}

	public static void Play3DSound (UnityEngine.AudioSource audioSource, bool isLoop = false) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Play3DSFXSound (audioSource, isLoop);
	}

	/// <summary>
	/// Both this and the fountain route pass the source and path on to Play3DSFXSound.
	/// </summary>
	public static void Play3DSound (string path, UnityEngine.AudioSource audioSource, bool isLoop = false) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Play3DSFXSound (audioSource, path, isLoop);
	}

	public static void Stop2DSound (string flag) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Stop2DSFXSound (flag);
	}

	public static void StopSound (UnityEngine.AudioSource audioSource) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopSound (audioSource);
	}

	public static void StopAll2DSound () {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopAll2DSFXSound ();
	}

	public static void StopAll3DSound () {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.StopAll3DSFXSound ();
	}

	public static void Pause2DSound (string flag) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Pause2DSFXSound (flag);
	}

	public static void Pause3DSound (UnityEngine.AudioSource audioSource) {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.Pause3DSXFSound (audioSource);
	}

	public static void PauseAll2DSound () {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.PauseAll2DSXFSound ();
	}

	public static void PauseAll3DSound () {
		if (Sound.SoundManager.main != null)
			Sound.SoundManager.main.PauseAll3DSFXSound ();
	}

	/// <summary>
	/// Without a manager the getter reports 1f and the setter drops the value, so a volume set
	/// before the manager exists is not kept; Volume3D and MusicVolume below behave the same way.
	/// </summary>
	public static float Volume2D {
		get {
			if (Sound.SoundManager.main != null)
				return Sound.SoundManager.main.Volume2D;

			return 1f;
		}
		set {
			if (Sound.SoundManager.main != null)
				Sound.SoundManager.main.Volume2D = value;
		}
	}

	public static float Volume3D {
		get {
			if (Sound.SoundManager.main != null)
				return Sound.SoundManager.main.Volume3D;

			return 1f;
		}
		set {
			if (Sound.SoundManager.main != null)
				Sound.SoundManager.main.Volume3D = value;
		}
	}

	public static float MusicVolume {
		get {
			if (Sound.SoundManager.main != null)
				return Sound.SoundManager.main.MusicVolume;

			return 1f;
		}
		set {
			if (Sound.SoundManager.main != null)
				Sound.SoundManager.main.MusicVolume = value;
		}
	}

	/// <summary>
	/// True only when the CharacterControl singleton exists and its me member is set.
	/// </summary>
	private static bool CheckMe {
		get {
			if (SingletonBehaviour<CharacterControl>.main != null && SingletonBehaviour<CharacterControl>.main.me != null)
				return true;

			return false;
		}
	}
}
