/*
 * Plays and tracks Unity audio through one component whose static main field points at the most
 * recently awakened instance. Play calls find a clip, either from the dicAudioClip cache keyed by
 * path, from ResourceManager, or from Resources. They then reuse or create an AudioSource and pass
 * it to localPlaySound. localPlaySound checks the static forbid dictionary, records the source by
 * 2D or 3D and sfx or music, and for non-looping sounds starts a coroutine that cleans up after
 * the clip length. A timer coroutine started in Start drops cached clips older than recordTimeOut
 * and 2D records whose source was destroyed. The forbid and music-ban dictionaries are static and
 * keyed by trigger GameObject name.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.AI;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;
using UnityEngine.UI;
using Ionic.Zlib;
using UnityEngine.Assertions;
using UnityEngine.Playables;
namespace Sound{
    /// <summary>
    /// 声音管理器
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        // 静态单例
        public static SoundManager main;
        // 声音记录销毁时长 单位：（秒）
        public float recordTimeOut = 120;
        #region 全局控制音量
        // 控制循环背景音乐音量
        private float musicVolume = 0.4f;
        // 控制2D音效
        private float volume2D = 0.4f;
        // 控制3D音效
        private float volume3D = 0.4f;
        #endregion

        #region 声音存储
        // Clip记录
        private Dictionary<string, AudioClipRecordData> dicAudioClip = new Dictionary<string, AudioClipRecordData>();
        // 2DSFX音效存储
        private Dictionary<string, AudioSource> sfx2DAudioSource = new Dictionary<string, AudioSource>();
        // 3DSFX音效存储
        private List<AudioSource> sfx3DAudioSource = new List<AudioSource>();
        // Music存储(绝大部分情况下只会有一个记录存储)
        private Dictionary<string, AudioSource> music2DAudioSource = new Dictionary<string, AudioSource>();
        // 禁止播放声音记录字典
        private static Dictionary<string, GameObject> forbidPlayDic = new Dictionary<string, GameObject>();
        // 禁止播放背景音乐
        private static Dictionary<string, GameObject> banBgMusicPlayDic = new Dictionary<string, GameObject>();
        // 播放结束回调协程记录
        private Dictionary<AudioSource, Coroutine> playCallBackRoutines = new Dictionary<AudioSource, Coroutine>();
        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        void Awake()
        {
            // Every Awake overwrites main, so with several managers the last one to awake becomes
            // the shared reference.
            main = this;
            sfx3DAudioSource.Clear();
        }
        /// <summary>
        /// 清理
        /// </summary>
        void OnDestroy()
        {
            // forbidPlayDic and banBgMusicPlayDic are static, so destroying this manager lifts
            // every forbid and music ban for all callers, without the PlayBGSound call that
            // RemoveBanBgMusicPlay makes.
            if (dicAudioClip != null) dicAudioClip.Clear();
            if (forbidPlayDic != null) forbidPlayDic.Clear();
            if (banBgMusicPlayDic != null) banBgMusicPlayDic.Clear();
            if (sfx2DAudioSource != null) sfx2DAudioSource.Clear();
            if (sfx3DAudioSource != null) sfx3DAudioSource.Clear();
            if (music2DAudioSource != null) music2DAudioSource.Clear();
        }
        /// <summary>
        /// Returns the live static dictionary itself; changing it directly skips the stop and
        /// resume calls made by SetBanBgMusicPlay and RemoveBanBgMusicPlay.
        /// </summary>
        public static Dictionary<string, GameObject> BanBgMusicDic
        {
            get { return banBgMusicPlayDic; }
        }
        void Start()
        {
            // The timeout sweep is started once here, so clip eviction only happens after this
            // component has reached Start.
            StartCoroutine(_CheckTimeOut());
        }
        /// <summary>
        /// 设置禁止播放
        /// </summary>
        /// <param name="trigger"></param>
        public static void SetForbidPlay(GameObject trigger)
        {
            // A null trigger is ignored entirely, including the stop calls below.
            if (trigger != null)
            {
                // Entries are keyed by GameObject name, so two triggers with the same name share
                // one slot. The stored reference is replaced only when the old one reads as false,
                // which for a Unity object means it was destroyed, so a living earlier trigger
                // keeps the slot.
                if (forbidPlayDic.ContainsKey(trigger.name))
                {
                    if (!forbidPlayDic[trigger.name])
                    {
                        forbidPlayDic[trigger.name] = trigger;
                    }
                }
                else
                {
                    forbidPlayDic.Add(trigger.name, trigger);
                }
                // Registering a forbid also stops current sounds through PlaySound and bans
                // background music under the same trigger name.
                PlaySound.StopAll2DSound();
                PlaySound.StopAll3DSound();
                SetBanBgMusicPlay(trigger);
            }
        }
        /// <summary>
        /// 移除禁止播放
        /// </summary>
        /// <param name="triggerName"></param>
        public static void RemoveForbidPlay(string triggerName)
        {
            // The entry is removed only while its trigger is still alive. An entry whose trigger
            // was destroyed stays until CheckIsForbidPlay prunes it. The music ban for the same
            // name is lifted below in both cases.
            if (forbidPlayDic.ContainsKey(triggerName))
            {
                if (forbidPlayDic[triggerName] != null)
                {
                    forbidPlayDic.Remove(triggerName);
                }
            }
            RemoveBanBgMusicPlay(triggerName);
        }
        /// <summary>
        /// 添加禁止播放背景音乐
        /// </summary>
        /// <param name="trigger"></param>
        public static void SetBanBgMusicPlay(GameObject trigger)
        {
            // Same naming and replacement rules as SetForbidPlay: the key is the trigger name, and
            // a living stored trigger is not replaced.
            if (trigger != null)
            {
                if (banBgMusicPlayDic.ContainsKey(trigger.name))
                {
                    if (!banBgMusicPlayDic[trigger.name])
                    {
                        banBgMusicPlayDic[trigger.name] = trigger;
                    }
                }
                else
                {
                    banBgMusicPlayDic.Add(trigger.name, trigger);
                }
                PlaySound.StopBGSound();
            }
        }
        /// <summary>
        /// 移除禁止播放音乐
        /// </summary>
        /// <param name="triggerName"></param>
        public static void RemoveBanBgMusicPlay(string triggerName)
        {
            // The entry is removed even when its trigger was already destroyed, so it no longer
            // counts in Count below.
            if (banBgMusicPlayDic.ContainsKey(triggerName))
            {
                banBgMusicPlayDic.Remove(triggerName);
            }
            // Music resumes only once no ban is left. For example, with bans "A" and "B", removing
            // "A" leaves Count at 1 and nothing restarts; removing "B" then brings Count to 0 and
            // PlayBGSound is called.
            if (banBgMusicPlayDic.Count == 0)
            {
                PlaySound.PlayBGSound();
            }
        }
        /// <summary>
        /// 检测禁止播放声音
        /// </summary>
        /// <returns></returns>
        public static bool CheckIsForbidPlay()
        {
            // Keys are copied first because entries are removed inside the loop, and removing from
            // a Dictionary while enumerating its Keys throws.
            List<string> keylist = new List<string>(forbidPlayDic.Keys);

            for (int i = 0; i < keylist.Count; i++)
            {
                // Unity's overloaded == treats a destroyed trigger as null. Triggers destroyed
                // without a RemoveForbidPlay call therefore stop blocking sound here.
                if (forbidPlayDic[keylist[i]] == null)
                {
                    forbidPlayDic.Remove(keylist[i]);
                }
            }

            // Any remaining live trigger blocks playback unless the caller forces it.
            if (forbidPlayDic.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 暂时取消禁用
        /// </summary>
        public void ClearFobid()
        {

            // Clears the 3D list, the clip cache, the 2D records and the static forbid dictionary.
            // Music records and the music-ban dictionary are left as they are.
            sfx3DAudioSource.Clear();
            dicAudioClip.Clear();
            sfx2DAudioSource.Clear();
            forbidPlayDic.Clear();
            sfx3DAudioSource.Clear();
            int count = transform.childCount;
            // childCount is read once, and children are walked from last to first. This destroys
            // every GameObject under the manager, which includes all sources made by
            // CreateAudioSource.
            for (int i = count; i > 0; i--)
            {
                Destroy(transform.GetChild(i - 1).gameObject);
            }
        }

        IEnumerator _CheckTimeOut()
        {
            while (true)
            {
                // A sweep runs every recordTimeOut seconds, so a clip can stay cached for nearly
                // twice that long. With 120, a clip recorded 10 s after one pass is 110 s old at
                // the next pass and is kept. It is dropped at the pass after that, when it is 230
                // s old.
                yield return new WaitForSeconds(recordTimeOut);
                // Keys are copied so that entries can be removed while looping.
                List<string> keylist = new List<string>(dicAudioClip.Keys);

                for (int i = 0; i < keylist.Count; i++)
                {
                    if (dicAudioClip.ContainsKey(keylist[i]))
                    {
                        if (dicAudioClip[keylist[i]] != null)
                        {
                            if (dicAudioClip[keylist[i]].audioClip != null)
                            {
                                // realtimeSinceStartup ignores Time.timeScale, so clips keep aging
                                // while the game is paused by time scale. recordTime is refreshed
                                // whenever AddAudioClip registers the path again.
                                if (Time.realtimeSinceStartup - dicAudioClip[keylist[i]].recordTime > recordTimeOut)
                                {
                                    dicAudioClip.Remove(keylist[i]);
                                }
                            }
                            else
                            {
                                // A record whose clip is missing or destroyed is dropped
                                // regardless of its age.
                                dicAudioClip.Remove(keylist[i]);
                            }
                        }
                        else
                        {
                            dicAudioClip.Remove(keylist[i]);
                        }
                    }
                }
                // 2D records are dropped only when their AudioSource was destroyed; live sources
                // stay however old they are. Music records are not swept here.
                keylist = new List<string>(sfx2DAudioSource.Keys);
                for (int i = 0; i < keylist.Count; i++)
                {
                    if (sfx2DAudioSource.ContainsKey(keylist[i]))
                    {
                        if (sfx2DAudioSource[keylist[i]] == null)
                        {
                            sfx2DAudioSource.Remove(keylist[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 播放一个2d音效（每次新建音源，可同时播放多个）
        /// </summary>
        /// <param name="_path">路径</param>
        public void PlayMultiple2DSFXSound(string _path, bool _isloop = false)
        {
            // The clip is read directly without checking dicAudioClip, and a new source is created
            // every time so that plays of one path can overlap. localPlaySound still records the
            // newest source under the path, which replaces the earlier record.
            AudioClip audioClip = ReadAudioClipPath(_path);
            if (audioClip != null)
            {
                AudioSource audioSource = CreateAudioSource();
                if (audioSource != null)
                {
                    audioSource.clip = audioClip;
                    // The clip name is overwritten with the path because localPlaySound keys
                    // records by clip.name and IsPlaying compares against it.
                    audioClip.name = _path;
                    localPlaySound(audioSource, volume2D, _isloop, SoundType.S2d, SounStyle.sfx);
                }
            }
        }
        /// <summary>
        /// 播放一个音源
        /// </summary>
        /// <param name="audioSource"></param>
        /// <param name="volume"></param>
        /// <param name="isloop"></param>
        /// <param name="type"></param>
        private void localPlaySound(AudioSource audioSource, float volume, bool isloop, SoundType type = SoundType.S3d, SounStyle style = SounStyle.sfx, bool isForcePlay = false)
        {
            // A blocked play returns before anything is stopped, recorded or played. Passing
            // isForcePlay as true skips this check.
            if (CheckIsForbidPlay() && !isForcePlay)
            {
                return;
            }
            // Stopping first makes a reused source restart from the beginning.
            audioSource.Stop();
            // 3d音效处理
            if (type == SoundType.S3d)
            {
                // 3D sources get a fixed maxDistance of 8 and a full spatial blend.
                audioSource.maxDistance = 8;
                audioSource.spatialBlend = 1;
                if (style == SounStyle.sfx)
                {
                    // 检测当前3d音效是否存储，没有就存储
                    Check3DSFXIsRecord(audioSource, true);
                    // The call above removed the first existing entry for this source, so
                    // replaying a source moves it to the end of the list instead of adding it
                    // twice.
                    sfx3DAudioSource.Add(audioSource);
                }
            }
            // 2d音效处理
            else
            {
                if (style == SounStyle.sfx)
                {
                    // The record key is clip.name, which every shown 2D caller sets to the path or
                    // flag just before. AddAudioSource2DSFX also refreshes the cached clip's
                    // timestamp.
                    AddAudioSource2DSFX(audioSource.clip.name, audioSource);
                }
                else if (style == SounStyle.muisc)
                {
                    AddAudioSourceMusic(audioSource.clip.name, audioSource);
                }
                // 2D sources are made non-spatial, and their GameObject is renamed to the clip
                // name.
                audioSource.spatialBlend = 0;
                audioSource.name = audioSource.clip.name;
            }
            // 写入声音播放结束 事件委托
            Coroutine oldRoutine;
            // Cancels the completion coroutine from an earlier play of this source. Otherwise a 2
            // s 2D clip replayed after 1.5 s would be destroyed 0.5 s into its new play.
            if (playCallBackRoutines.TryGetValue(audioSource, out oldRoutine))
            {
                if (oldRoutine != null)
                {
                    StopCoroutine(oldRoutine);
                }
                playCallBackRoutines.Remove(audioSource);
            }
            // Looping sounds get no completion coroutine, so they stay registered and alive until
            // they are stopped or destroyed by some other call.
            if (!isloop)
            {
                playCallBackRoutines[audioSource] = StartCoroutine(PlaySoundWithCallBack(audioSource, type));
            }
            audioSource.loop = isloop;
            audioSource.Play();
            audioSource.volume = volume;
        }
        /// <summary>
        /// 带回调的播放声音
        /// </summary>
        /// <param name="audioSource"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        IEnumerator PlaySoundWithCallBack(AudioSource audioSource, SoundType type)
        {
            AudioClip audioClip = audioSource.clip;
            // The wait is the clip length with a 0.5 s floor: a 0.2 s clip waits 0.5 s, a 3 s clip
            // waits 3 s, and a missing clip waits 0.5 s. WaitForSeconds uses scaled time.
            float playTime = audioClip != null && audioClip.length >= 0.5f ? audioClip.length : 0.5f;
            yield return new WaitForSeconds(playTime);
            // The entry is removed first so the dictionary never holds a finished coroutine.
            playCallBackRoutines.Remove(audioSource);
            // 声音播放完成回调
            // 如果是3d音频
            if (type == SoundType.S3d)
            {
                // 3D sources come from callers, so they are only unregistered from
                // sfx3DAudioSource and not destroyed.
                Check3DSFXIsRecord(audioSource, true);
            }
            // 如果是2d 将ui2d与3d分离
            else
            {
                if (audioSource != null)
                {
                    // 2D sources, both sfx and non-looping music, are children created by this
                    // manager and are destroyed. Their records then read as null until the sweep
                    // or a new play replaces them.
                    Destroy(audioSource.gameObject);
                }
            }
        }
        /// <summary>
        /// 播放2d音效
        /// </summary>
        public void Play2DSFXSound(string path, bool isloop = false, bool isForcePlay = false)
        {
            // The recorded source for the path is reused, so repeated calls restart one source
            // instead of stacking new ones.
            AudioSource audioSource = GetRecord2DSFX(path);
            AudioClip audioClip = null;
            // CheckAudioClip tries the cache before loading, and returns false when neither source
            // yields a clip.
            if (CheckAudioClip(ref audioClip, path))
            {
                if (audioSource == null)
                {
                    audioSource = CreateAudioSource();
                }
                audioSource.clip = audioClip;
                audioClip.name = path;
                localPlaySound(audioSource, volume2D, isloop, SoundType.S2d, SounStyle.sfx, isForcePlay);
            }
        }
        /// <summary>
        /// 播放2D音效  和正常声音文件不一样 放在Resources中
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isloop"></param>
        public void PlayLocal2DSound(string path, bool isloop = false)
        {
            var audioSource = GetRecord2DSFX(path);
            // Loads from Resources under the "Export/" prefix, which bypasses ResourceManager. The
            // clip still enters dicAudioClip when localPlaySound records the source.
            var clip = Resources.Load("Export/" + path, typeof(AudioClip)) as AudioClip;
            if (clip != null)
            {
                if (audioSource == null)
                {
                    audioSource = CreateAudioSource();
                }
                audioSource.clip = clip;
                clip.name = path;
                localPlaySound(audioSource, volume2D, isloop, SoundType.S2d, SounStyle.sfx, false);
            }
        }
        /// <summary>
        /// 播放2D音效  和正常声音文件不一样 放在Resources中
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isloop"></param>
        public void PlayLocal2DSound(string path, bool isloop = false, SounStyle style = SounStyle.sfx)
        {
            // 如果是音效
            AudioSource audioSource;
            float volume;
            // The style picks both the record dictionary that is searched and the volume that is
            // applied.
            if (style == SounStyle.sfx)
            {
                audioSource = GetRecord2DSFX(path);
                volume = volume2D;
            }
            else // 如果是背景音乐
            {
                audioSource = GetRecordMusic(path);
                volume = musicVolume;
            }
            var clip = Resources.Load("Export/" + path, typeof(AudioClip)) as AudioClip;
            if (clip != null)
            {
                if (audioSource == null)
                {
                    audioSource = CreateAudioSource();
                }
                audioSource.clip = clip;
                clip.name = path;
                // The style is passed through, so music ends up in music2DAudioSource and later
                // follows MusicVolume.
                localPlaySound(audioSource, volume, isloop, SoundType.S2d, style, false);
            }
        }
        /// <summary>
        /// 播放2d音效
        /// </summary>
        public void Play2DSFXSound(string flag, AudioClip audioClip, bool isloop = false, bool isForcePlay = false)
        {
            // flag is used as the record key and also becomes the name of the caller's clip
            // object.
            if (audioClip == null) return;
            AudioSource audioSource = GetRecord2DSFX(flag);
            if (audioSource == null)
            {
                audioSource = CreateAudioSource();
            }
            audioSource.clip = audioClip;
            audioClip.name = flag;
            localPlaySound(audioSource, volume2D, isloop, SoundType.S2d, SounStyle.sfx, isForcePlay);
        }
        /// <summary>
        /// 播放3d音效
        /// </summary>
        public void Play3DSFXSound(AudioSource audioSource, bool isloop = false)
        {
            // Plays the caller's source with its current clip, without touching the clip cache or
            // the clip name.
            if (audioSource != null && audioSource.clip != null)
            {
                localPlaySound(audioSource, volume3D, isloop);
            }
        }
        /// <summary>
        /// 播放3d音效
        /// </summary>
        public void Play3DSFXSound(AudioSource audioSource, string path, bool isloop = false)
        {
            if (audioSource != null)
            {
                // Skips the call when this path is already playing with the same loop setting, so
                // calling it every frame does not keep restarting the sound.
                if (audioSource.clip != null && audioSource.clip.name == path && isloop == audioSource.loop && audioSource.isPlaying)
                {
                    return;
                }
                // Each successful call re-adds the clip through AddAudioClip, which resets its
                // cache timestamp.
                AudioClip audioClip = GetRecordClip(path);
                if (audioClip == null)
                {
                    audioClip = ReadAudioClipPath(path);
                }
                if (audioClip != null)
                {
                    audioSource.clip = audioClip;
                    audioClip.name = path;
                    AddAudioClip(path, audioClip);
                    localPlaySound(audioSource, volume3D, isloop);
                }
            }
        }
        /// <summary>
        /// 播放背景音乐
        /// </summary>
        public void PlayMusicSound(string path, bool isloop = false)
        {
            AudioSource audioSource = GetRecordMusic(path);
            AudioClip audioClip = null;
            if (CheckAudioClip(ref audioClip, path))
            {
                if (audioSource == null)
                {
                    audioSource = CreateAudioSource();
                }
                audioSource.clip = audioClip;
                audioClip.name = path;
                // isForcePlay is left at false, so music always obeys the forbid check.
                localPlaySound(audioSource, musicVolume, isloop, SoundType.S2d, SounStyle.muisc);
            }
        }
        /// <summary>
        /// 是否正在播放2d音效  true：正在播放  false：没有播放
        /// </summary>
        public bool IsPlaying2DSFX(string path)
        {
            // The path must match the recorded source's clip name, so a record whose clip was
            // swapped reports false.
            return IsPlaying(GetRecord2DSFX(path), path);
        }
        /// <summary>
        /// 播放器音乐
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool IsPlayingMusic(string path)
        {
            return IsPlaying(GetRecordMusic(path), path);
        }
        /// <summary>
        /// 是否正在播放音效  true：正在播放  false：没有播放
        /// </summary>
        public bool IsPlaying(AudioSource audioSource, string path)
        {
            if (audioSource != null)
            {
                if (audioSource.clip != null && audioSource.clip.name == path && audioSource.isPlaying)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 停止播放2d音效
        /// </summary>
        public void Stop2DSFXSound(string flag)
        {
            AudioSource audioSource = GetRecord2DSFX(flag);
            if (audioSource != null)
            {
                // Stopping destroys the source. The record stays until the sweep removes it or a
                // later play of the path overwrites it.
                Destroy(audioSource.gameObject);
            }
        }

        /// <summary>
        /// 停止播放音效
        /// </summary>
        public void StopSound(AudioSource audioSource)
        {
            if (audioSource != null)
            {
                if (audioSource.isPlaying)
                {
                    // A 2D source stopped here is still destroyed when its pending completion
                    // coroutine's wait runs out.
                    audioSource.Stop();
                }
            }
        }
        /// <summary>
        /// 停止播放全部2D
        /// </summary>
        public void StopAll2DSFXSound()
        {
            // The values are copied before looping. Destroyed sources read as null, and StopSound
            // skips them.
            foreach (AudioSource sfx2d in new List<AudioSource>(sfx2DAudioSource.Values))
            {
                StopSound(sfx2d);
            }
        }
        /// <summary>
        /// 停止播放全部3D
        /// </summary>
        public void StopAll3DSFXSound()
        {
            // Iterates the list directly, which works because StopSound never changes
            // sfx3DAudioSource.
            foreach (AudioSource sfx3d in sfx3DAudioSource)
            {
                StopSound(sfx3d);
            }
        }
        /// <summary>
        /// 停止播放音乐
        /// </summary>
        public void StopMusic(string flag)
        {
            AudioSource audioSource = GetRecordMusic(flag);
            if (audioSource != null)
            {
                Destroy(audioSource.gameObject);
            }
        }
        /// <summary>
        /// 暂停播放2d音效
        /// </summary>
        public void Pause2DSFXSound(string flag)
        {
            Pause(GetRecord2DSFX(flag));
        }

        /// <summary>
        /// 暂停播放3d音效
        /// </summary>
        public void Pause3DSXFSound(AudioSource audioSource)
        {
            Pause(audioSource);
        }
        /// <summary>
        /// 暂停播放全部2D
        /// </summary>
        public void PauseAll2DSXFSound()
        {
            // Copies the 2D records into a list so the list overload of Pause can be reused.
            Pause(new List<AudioSource>(sfx2DAudioSource.Values));
        }
        /// <summary>
        /// 暂停播放全部3D
        /// </summary>
        public void PauseAll3DSFXSound()
        {
            Pause(sfx3DAudioSource);
        }
        /// <summary>
        /// 暂停列表音效
        /// </summary>
        /// <param name="list"></param>
        private void Pause(List<AudioSource> list)
        {
            // A null list is ignored.
            if (list == null) return;
            foreach (AudioSource sfx in list)
            {
                Pause(sfx);
            }
        }
        /// <summary>
        /// 暂停
        /// </summary>
        /// <param name="audioSource"></param>
        private void Pause(AudioSource audioSource)
        {
            if (audioSource != null)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Pause();
                }
            }
        }
        /// <summary>
        /// 调整2d音量
        /// </summary>
        public float Volume2D
        {
            get { return volume2D; }
            // Only sources recorded at the moment are updated. Sources started later pick up
            // volume2D in localPlaySound.
            set
            {
                volume2D = value;
                foreach (AudioSource sfx2d in new List<AudioSource>(sfx2DAudioSource.Values))
                {
                    if (sfx2d != null)
                    {
                        sfx2d.volume = volume2D;
                    }
                }
            }
        }
        /// <summary>
        /// 调整3d音量
        /// </summary>
        public float Volume3D
        {
            get { return volume3D; }
            // Updates the registered 3D sources. Non-looping 3D sources drop out of the list once
            // their completion coroutine's wait runs out, so they are no longer updated after
            // that.
            set
            {
                volume3D = value;
                foreach (AudioSource sfx3d in sfx3DAudioSource)
                {
                    if (sfx3d != null)
                    {
                        sfx3d.volume = volume3D;
                    }
                }
            }
        }
        /// <summary>
        /// 调整musci音量
        /// </summary>
        public float MusicVolume
        {
            get { return musicVolume; }
            // Only music played through this manager is affected, since music sources are recorded
            // only by localPlaySound.
            set
            {
                musicVolume = value;
                foreach (AudioSource music in new List<AudioSource>(music2DAudioSource.Values))
                {
                    if (music != null)
                    {
                        music.volume = musicVolume;
                    }
                }
            }
        }
        /// <summary>
        /// 检测音效源，先检测是否有记录 没有记录才会生成资源
        /// </summary>
        /// <returns></returns>
        public bool CheckAudioClip(ref AudioClip audioClip, string path)
        {
            // A clip loaded here is not cached yet. It is cached when localPlaySound records the
            // source, which a blocked play never reaches.
            audioClip = GetRecordClip(path);
            if (audioClip == null)
            {
                audioClip = ReadAudioClipPath(path);
                if (audioClip == null)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 将clip添加进入字典
        /// </summary>
        private void AddAudioClip(string flag, AudioClip audioClip)
        {
            // A fresh record is built on every call, so the timestamp restarts at each
            // registration and the clip stays cached longer.
            AudioClipRecordData audioClipRecord = new AudioClipRecordData();
            audioClipRecord.audioClip = audioClip;
            audioClipRecord.recordTime = Time.realtimeSinceStartup;
            AddRecord(flag, dicAudioClip, audioClipRecord, audioClip);
        }
        /// <summary>
        /// 添加2D音效 flag：记录标记
        /// </summary>
        private void AddAudioSource2DSFX(string flag, AudioSource audioSource)
        {
            AddRecord(flag, sfx2DAudioSource, audioSource, audioSource.clip);
            if (audioSource != null)
            {
                AddAudioClip(flag, audioSource.clip);
            }
        }
        /// <summary>
        /// 添加音乐
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="audioSource"></param>
        private void AddAudioSourceMusic(string flag, AudioSource audioSource)
        {
            AddRecord(flag, music2DAudioSource, audioSource, audioSource.clip);
            if (audioSource != null)
            {
                AddAudioClip(flag, audioSource.clip);
            }
        }
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="flag"></param>
        /// <param name="dic"></param>
        /// <param name="t"></param>
        private void AddRecord<T>(string flag, Dictionary<string, T> dic, T t, AudioClip audioClip)
        {
            // The last registration for a key wins and replaces the earlier value.
            if (dic.ContainsKey(flag))
            {
                dic[flag] = t;
                return;
            }
            dic.Add(flag, t);
        }
        /// <summary>
        /// 清除记录
        /// </summary>
        /// <param name="flag"></param>
        private void ClearRecord(string flag)
        {
            // Removes only the 2D sfx record, leaving the clip cache and music records as they
            // are.
            if (sfx2DAudioSource.ContainsKey(flag))
            {
                sfx2DAudioSource.Remove(flag);
            }
        }
        /// <summary>
        /// 获取2D音效记录
        /// </summary>
        /// <param name="flag"></param>
        private AudioSource GetRecord2DSFX(string flag)
        {
            return GetRecord(flag, sfx2DAudioSource);
        }
        /// <summary>
        /// 获取音乐记录
        /// </summary>
        /// <param name="flag"></param>
        private AudioSource GetRecordMusic(string flag)
        {
            return GetRecord(flag, music2DAudioSource);
        }
        /// <summary>
        /// 获取音效记录
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        private AudioClip GetRecordClip(string flag)
        {
            AudioClipRecordData clipMapping = GetRecord(flag, dicAudioClip);
            if (clipMapping != null)
            {
                return clipMapping.audioClip;
            }
            return null;
        }
        /// <summary>
        /// 获取记录
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="flag"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        private T GetRecord<T>(string flag, Dictionary<string, T> dic)
        {
            // A missing key returns default(T), which is null for all types used here. A destroyed
            // Unity object is returned as stored and compares equal to null.
            if (dic.ContainsKey(flag))
            {
                return dic[flag];
            }
            return default(T);
        }
        /// <summary>
        /// 检测音效列表
        /// </summary>
        private bool Check3DSFXIsRecord(AudioSource audioSource, bool isRemove = false)
        {
            // Passes the field by ref so the removal acts on sfx3DAudioSource itself.
            return CheckAudioSourceIsRecord(ref sfx3DAudioSource, audioSource, isRemove);
        }
        /// <summary>
        /// 检测音效是否存储
        /// </summary>
        private bool CheckAudioSourceIsRecord(ref List<AudioSource> list, AudioSource audioSource, bool isRemove = false)
        {
            if (audioSource != null)
            {
                // Only the first match is removed before returning, and a null source never
                // matches.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == audioSource)
                    {
                        if (isRemove)
                        {
                            list.RemoveAt(i);
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 创建音效源
        /// </summary>
        private AudioSource CreateAudioSource()
        {
            // New sources start out named "AudioSource" and are renamed to the clip name when
            // played as 2D.
            GameObject audioGo = new GameObject("AudioSource");
            AudioSource audioSource = audioGo.AddComponent<AudioSource>();
            audioSource.transform.SetParent(transform);
            audioSource.transform.localPosition = transform.localPosition;// 防止警告
            // playOnAwake is turned off so adding the component does not start a sound before
            // localPlaySound sets it up.
            audioSource.playOnAwake = false;
            return audioSource;
        }
        /// <summary>
        /// 创建空声音Clip
        /// </summary>
        private AudioClip CreateEmptyAudioclip()
        {
            // Builds a one-sample, mono, 11025 Hz, non-streamed clip, and SetData writes a single
            // zero so it is silent and lasts 1/11025 s.
            AudioClip result = AudioClip.Create("empty", 1, 1, 11025, false);
            result.SetData(new float[] { 0f }, 0);
            return result;
        }
        /// <summary>
        /// 从暂时缓存区取资源资源
        /// </summary>
        private AudioClip ReadAudioClipPath(string fileName, bool needDecrypt = true)
        {
            // needDecrypt is passed through unchanged, and every shown caller leaves it at its
            // default of true.
            return ResourceManager.ReadAudioClip(fileName, needDecrypt);
        }
    }
}
