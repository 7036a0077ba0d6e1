/*
 * Plays a URL-streamed video in a full-screen panel, with tap-to-toggle control bars, pause and
 * resume, 20-second seeking, a progress bar, a remaining-time label and optional timed subtitles
 * from a JSON config. One of two Open overloads (or InitPlane) hides the other canvases, pauses
 * the 3D scene and calls playEDUVideo, which prepares the player. Prepared then reads the duration
 * and starts playback, and Update drives progress, subtitles and end detection on each playing
 * frame. Finishing or closing goes through OnCloseVideoPanel and WhenPlayVideoFinished, which
 * either call a task callback or report watched time and show a reward popup; ClosePanel undoes
 * what Open changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using LitJson;
using DG.Tweening;
using GuideQuestSystem;
using FenreLin.Language;
using FenreLin.UI;

public class VideoPlayerPanel : MonoBehaviour {
    public VideoPlayer vPlayer;
    public GameObject TopBar, BottomBar;
    /// <summary>
    /// Static, so the record set by the VideoData overload of Open is shared across instances;
    /// OnDestroy clears it so a later panel does not inherit it.
    /// </summary>
    public static VideoData vData = null;

    /// <summary>
    /// Wall-clock start used by Update for WatchedTime; OnPlayVideo moves it forward by each pause
    /// so paused time is not counted.
    /// </summary>
    private DateTime startPlayTime;
    private DateTime pausedTime;

    private int WatchedTime;
    /// <summary>
    /// Seconds moved by each press of the forward or backward button.
    /// </summary>
    private float SeekDuration = 20f;
    /// <summary>
    /// Remaining seconds at which Update treats playback as finished; Start can replace this 0.3
    /// default with a value from the language table.
    /// </summary>
    private float CompleteMissTime = 0.3f;
    private const float DELAY_SECONDS_TO_PLAY = 3.0f;
    private float duration;
    /// <summary>
    /// Set in Prepared: hour receives whole minutes of the duration and mint the leftover seconds.
    /// </summary>
    private int hour = 0;
    private int mint = 0;
    private bool IsComplete;
    private int questId = 0;
    private bool isQuestVideo = false;

    private Transform ProgressBar;
    private UnityEngine.UI.Image progressImg;
    private UnityEngine.UI.Image ForwardImg;
    private UnityEngine.UI.Image BackwardImg;
    private bool isClickedWardBtn;
    private bool isUIDisplayed;
    /// <summary>
    /// Frames the seek indicator has stayed visible; Update hides it at 80.
    /// </summary>
    private int wardVisibleCount;
    private Action<bool> TaskCallback; //是否需要進下個任務(在單元結束後會重置 = null)
    private bool isShowFinishedInOnboarding; //單元結束後是否需要顯示結束界面
    private GameObject maps;
    private GameObject bottomLayer;
    private GameObject inputCanvas2D;

    private GameObject FinishedPopup;
    private string md5;
    private Camera mainCamera;
    private List<VideoChineseConfig> chineseItemList = null;
    /// <summary>
    /// Index of the current subtitle entry; -1 means subtitles are hidden or there is no config.
    /// </summary>
    private int chineseIdx = 0;
    /// <summary>
    /// Kept so the retry action in ErrorReceived can reload the same video.
    /// </summary>
    private string currentVideoName;

    /// <summary>
    /// Stops playOnAwake so nothing plays before a URL is set, and sets skipOnDrop false so frames
    /// are not skipped to catch up; the bars stay hidden until Prepared.
    /// </summary>
    private void Awake() {
        ZenretecCreate.SetFpsTargetFrameRate(true);
        vPlayer.playOnAwake = false;
        vPlayer.skipOnDrop = false;
        isUIDisplayed = true;
        TopBar.SetActive(false);
        BottomBar.SetActive(false);
        EventDispatcher.Instance.DispatchEvent(CommonEventType.NEED_CLOSE_PHONE_UI);
        // Raised for the panel's lifetime and lowered again in OnDestroy.
        ZenretecCreate.main.IsLoading = true;
    }

    void OnDestroy()
    {
        // Undoes what Awake set and drops references, including the static vData.
        ZenretecCreate.main.IsLoading = false;
        ZenretecCreate.SetFpsTargetFrameRate(false);
        vData = null;
        vPlayer = null;
        mainCamera = null;
        ProgressBar = null;
        FinishedPopup = null;
        bottomLayer = null;
        inputCanvas2D = null;
        maps = null;
        TopBar = BottomBar = null;
        TaskCallback = null;
        progressImg = ForwardImg = BackwardImg = null;
        if (chineseItemList != null) {
            chineseItemList.Clear();
        }
    }
    // Use this for initialization
    private void Start() {
        // Paired with the false dispatch at the end of ClosePanel.
        EventDispatcher.Instance.DispatchEvent(CommonEventType.PLAYER_VIDEO_PLAEN, true);
        EventDispatcher.Instance.DispatchEvent(CommonEventType.NEED_CLOSE_PHONE_UI);
        if (vPlayer != null) {
            if (vPlayer.isPlaying) {
                vPlayer.Stop();
            }
            // playEDUVideo assigns a URL later, so the source must be URL mode before that.
            vPlayer.source = VideoSource.Url;
        }
        UnityEngine.UI.Button btn = transform.GetComponent<UnityEngine.UI.Button>();
        if (btn != null) {
            // A Button on the panel root makes any tap on the background toggle the control bars.
            btn.onClick.AddListener(ChangeUIState);
        }
        ProgressBar = transform.Find("VideoFrame/ProgressBar");
        Transform showProgress = transform.Find("VideoFrame/ProgressBar/progress");
        if (showProgress != null) {
            progressImg = showProgress.GetComponent<UnityEngine.UI.Image>();
        }
        ForwardImg = transform.Find("VideoFrame/ForwardImg").GetComponent<UnityEngine.UI.Image>();
        if (ForwardImg != null) {
            ForwardImg.gameObject.SetActive(false);
        }
        BackwardImg = transform.Find("VideoFrame/BackwardImg").GetComponent<UnityEngine.UI.Image>();
        if (BackwardImg != null) {
            BackwardImg.gameObject.SetActive(false);
        }
        FinishedPopup = transform.Find("VideoFinished").gameObject;
        if (FinishedPopup != null) {
            FinishedPopup.SetActive(false);
        }
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "videoClose", this, UIEventType.mouseClick, OnCloseVideoPanel);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "btnPlay", this, UIEventType.mouseClick, OnPlayVideo);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "btnPause", this, UIEventType.mouseClick, OnPuaseVideo);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "btnBackward", this, UIEventType.mouseClick, OnBackward);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "btnForward", this, UIEventType.mouseClick, OnForward);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "BtnOnboardingReplay", this, UIEventType.mouseClick, OnboardingReplay);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "BtnOnboardingYes", this, UIEventType.mouseClick, OnboardingOk);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "BtnFinishedReplay", this, UIEventType.mouseClick, OnReplay);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "BtnFinishedYes", this, UIEventType.mouseClick, OnFinishedYes);
        UIManager.Instance.AddMEvt(PanelEnum.VideoPlayerPanel, "BtnFinishedNo", this, UIEventType.mouseClick, OnFinishedNo);
        if (TaskChainManager.HasInstance && PopupManager.hasInstance) {
            PopupManager.Instance.RemoveAllPopupItem();
        }
        // A non-empty entry overrides CompleteMissTime; the text is parsed with float.Parse.
        string missTime = LanguangeEx.Lang(this, PanelEnum.VideoPlayerPanel, "CompletedMissTime");
        if (!string.IsNullOrEmpty(missTime)) {
            CompleteMissTime = float.Parse(missTime);
        }
        Debug.Log("-----------------CompleteMissTime:" + CompleteMissTime);
    }
    /// <summary>
    /// show or hide top and bottom control bar
    /// </summary>
    private void ChangeUIState() {
        // isUIDisplayed records which way the bar tweens were last driven. From the displayed
        // state the tweens restart and any pending auto-toggle is cancelled; from the other state
        // they play backwards and a toggle is scheduled 5 seconds later, so the bars flip back on
        // their own.
        Debug.Log("On Background Clicked!");
        DOTweenAnimation topBarAnima = TopBar.GetComponent<DOTweenAnimation>();
        DOTweenAnimation botBarAnima = BottomBar.GetComponent<DOTweenAnimation>();
        if (isUIDisplayed) {
            botBarAnima.DORestart(true);
            topBarAnima.DORestart(true);
            CancelInvoke("ChangeUIState");
        }
        else {
            topBarAnima.DOPlayBackwards();
            botBarAnima.DOPlayBackwards();
            Invoke("ChangeUIState", 5);
        }
        isUIDisplayed = !isUIDisplayed;
    }

    private void SetUICamera() {
        // The player draws to the camera's far plane only when the UI camera switches to video
        // mode; otherwise the render setup is left unchanged.
        Camera cam = UICamera.Instance.SetUICameraToVideoMode();
        if (cam != null) {
            vPlayer.renderMode = VideoRenderMode.CameraFarPlane;
            vPlayer.targetCamera = cam;
        }
    }

    /// <summary>
    /// Runs on prepareCompleted. The bars appear and, while marked as displayed, are toggled
    /// automatically after 5 seconds.
    /// </summary>
    void Prepared(VideoPlayer player) {
        SetUICamera();
        TopBar.SetActive(true);
        BottomBar.SetActive(true);
        if (isUIDisplayed) {
            Invoke("ChangeUIState", 5);
        }
        // Duration in seconds, e.g. 3000 frames at 25 fps gives 120; hour and mint then become 2
        // and 0.
        duration = (float)vPlayer.frameCount / (float)vPlayer.frameRate;
        hour = (int)duration / 60;
        mint = (int)duration % 60;
        Debug.Log(duration);
        DelayToPlay();
    }

    /// <summary>
    /// Shows a two-button tip: one reloads the current video with the same callback settings, the
    /// other closes the panel.
    /// </summary>
    void ErrorReceived(VideoPlayer player, string message) {
        Debug.LogError("VideoPlayer ERROR: " + message);
        TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.CommonTips, "2"),
            LanguangeEx.Lang(this, PanelEnum.CommonTips, "34"),
            () => {
                // The retry reloads the video name last passed to playEDUVideo.
                playEDUVideo(currentVideoName, isShowFinishedInOnboarding, TaskCallback);
            },
            () => {
                // Closes without calling TaskCallback or reporting watched time.
                ClosePanel();
            },
            LanguangeEx.Lang(this, PanelEnum.CommonTips, "11"),
            LanguangeEx.Lang(this, PanelEnum.CommonTips, "33"),
            true, true, true, true);
    }

    /// <summary>
    /// The IsComplete guard makes the close run once per playback; Update keeps calling this while
    /// the end window lasts, and OnReplay and DelayToPlay reset the flag.
    /// </summary>
    void PlayCompleted(VideoPlayer player) {
        //趣味益智题的视频播放完，会调用此接口
        if (!IsComplete)
        {
            IsComplete = true;
            OnCloseVideoPanel(null);
        }
    }

    void OnVideoReady() {
        Debug.Log("video is ready for play.");
        vPlayer.Pause();
    }

    /// <summary>
    /// Runs immediately from Prepared, resetting completion and the watch-time start before playing
    /// and hiding the loading text.
    /// </summary>
    private void DelayToPlay() {
        Debug.Log("delay to play video!");
        IsComplete = false;
        startPlayTime = DateTime.Now;
        vPlayer.Play();
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "LoadingText", false);
    }

    /// <summary>
    /// Handles both the close button and natural completion; IsComplete tells them apart, since
    /// only PlayCompleted sets it before calling here.
    /// </summary>
    private void OnCloseVideoPanel(GameObject go) {
        ZenretecCreate.main.IsVideoPlaying = false;
        if (vPlayer != null) {
            vPlayer.Stop();
        }
        if (IsComplete) {
            UICamera.Instance.ResetUICamera();
            WhenPlayVideoFinished(true);
        } else {
            WhenPlayVideoFinished(false);
        }
    }
    /// <summary>
    /// when video play finished, check whether need set TaskComplete
    /// </summary>
    /// <param name="isComplete">Is finished immediately because user close videoPanel, or has played whole video</param>
    private void WhenPlayVideoFinished(bool isComplete) {
        // With a task callback the outcome does not depend on isComplete: the callback receives
        // true whether the video ended or was closed early, either directly or after OnboardingOk
        // on the finished screen.
        if (TaskCallback != null) {//多媒體單元
            if (isShowFinishedInOnboarding) {
                UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "FinishedOnboarding", true);
            } else {
                ClosePanel();
                TaskCallback(true);
            }
            return;
        }
        if (isComplete) {
            // The reward popup appears one second later, while watched seconds and the completion
            // flag go to EduDataManager with NeedAnsweredQuestion as its reply.
            Invoke("DelayToShowFinishedPopup", 1f);
            EduDataManager.Instance.VideoWatchedTime(vData.id, WatchedTime, IsComplete, NeedAnsweredQuestion);
        } else {
            // An early close skips the reward and goes straight on as if Yes had been pressed.
            OnFinishedYes(null);
        }
    }

    private void DelayToShowFinishedPopup() {
        // Cancelling a pending call avoids a second popup if this was scheduled more than once.
        CancelInvoke("DelayToShowFinishedPopup");
        if (FinishedPopup != null) {
            FinishedPopup.SetActive(true);
            EduDataManager.Instance.SetReward(FinishedPopup.gameObject, vData.watch_bonus);
        }
    }

    /// <summary>
    /// Called with a count from EduDataManager; only zero closes the panel and passes questId to
    /// the quest check, and any other count leaves the finished popup open.
    /// </summary>
    private void NeedAnsweredQuestion(int amount) {
        if (amount == 0) {
            ClosePanel();
            if (QuestMainManagement.Instance != null) {
                QuestMainManagement.Instance.CheckVideoAndQuestion(questId);
            }
        }
    }

    /// <summary>
    /// Restores what Open changed: other canvases, UI camera, background sound, game registration,
    /// input forwarding, the main camera and the paused 3D scene, then removes the panel.
    /// </summary>
    private void ClosePanel() {
        SetOtherPanelVisible(true);
        UICamera.Instance.ResetUICamera();
        ZenretecCreate.main.IsVideoPlaying = false;
        PlaySound.PlayBGSound();
        GameBase.instance.RemoveGameRegist();
        UIManager.Instance.DestroyPlane(PanelEnum.VideoPlayerPanel, false);
        ZenretecKeyBoard.Remove3DScreenEventAnswer(gameObject);
        ZenretecKeyBoard.RemoveVirtualKeyboardEventAnswer(gameObject);
        if(mainCamera != null) {
            mainCamera.enabled = true;
        }
        if(Zenretec3DControl.main != null) {
            Zenretec3DControl.main.Zenretec3DPause(false);
        }
        EventDispatcher.Instance.DispatchEvent(CommonEventType.PLAYER_VIDEO_PLAEN, false);
    }

    /// <summary>
    /// Stop followed by Play restarts from the beginning; IsComplete is cleared so the end can be
    /// detected again.
    /// </summary>
    private void OnReplay(GameObject go) {
        if (FinishedPopup != null) {
            FinishedPopup.SetActive(false);
        }
        IsComplete = false;
        vPlayer.Stop();
        vPlayer.Play();
    }

    private void OnboardingReplay(GameObject go) {
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "FinishedOnboarding", false);
        OnReplay(null);
    }

    private void OnboardingOk(GameObject go) {
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "FinishedOnboarding", false);
        // Closes only in the task-callback flow; otherwise the screen is just hidden.
        if (TaskCallback != null) {
            ClosePanel();
            TaskCallback(true);
        }
    }


    private bool isShowVolumeSlider;
    /// <summary>
    /// Swaps the volume button icon; the slider is shown only when isShowVolumeSlider is false.
    /// </summary>
    private void OnShowVolumeSlider(GameObject go) {
        if (!isShowVolumeSlider) {
            UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "VoSlider", true);
            Texture2D texture = ResourceManager.Load<Texture>("UI/Educational/Version1/volume", false) as Texture2D;
            Sprite icon = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            UIManager.Instance.SetImage(PanelEnum.VideoPlayerPanel, "btnVolume", icon);
        } else {
            Texture2D texture = ResourceManager.Load<Texture>("UI/Educational/Version1/volumeNo", false) as Texture2D;
            Sprite icon = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            UIManager.Instance.SetImage(PanelEnum.VideoPlayerPanel, "btnVolume", icon);
        }

    }

    private void NotShowVolumeSlider(GameObject go) {
        // Cancelling first means repeated calls keep pushing the hide 1.5 seconds out instead of
        // stacking.
        CancelInvoke("DisableVolumeSlider");
        Invoke("DisableVolumeSlider", 1.5f);
    }

    private void DisableVolumeSlider() {
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "VoSlider", false);
    }

    private void OnFinishedYes(GameObject go) {
        ClosePanel();
        // Quest videos with a positive id go to the quest check; all others open the question
        // panel.
        if (isQuestVideo && questId > 0) {
            if (QuestMainManagement.Instance != null) {
                QuestMainManagement.Instance.CheckVideoAndQuestion(questId);
            }
        } else {
            EduManager.Instance.OpenQuestionPanel();
        }
    }

    private void OnFinishedNo(GameObject go) {
        ClosePanel();
    }

    private void OnPlayVideo(GameObject go) {
        // Shifts the start by the paused span, e.g. start 0, pause at 30 s, resume at 50 s moves
        // the start to 20, so 60 s of wall time counts as 40 watched.
        startPlayTime += DateTime.Now - pausedTime;
        vPlayer.Play();
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPlay", false);
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPause", true);
        SetSeekBtnEnabled(true);
    }

    private void OnPuaseVideo(GameObject go) {
        pausedTime = DateTime.Now;
        vPlayer.Pause();
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPlay", true);
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPause", false);
        // Seeking is disabled while paused.
        SetSeekBtnEnabled(false);
    }

    private void SetSeekBtnEnabled(bool enable) {
        UIManager.Instance.GetGameObject(PanelEnum.VideoPlayerPanel, "btnBackward").Interactable(enable);
        UIManager.Instance.GetGameObject(PanelEnum.VideoPlayerPanel, "btnForward").Interactable(enable);
    }

    /// <summary>
    /// Seeks by value seconds, clamped to the clip and ignored until prepared. With duration 100 at
    /// time 95, +20 lands on 99, one second before the end; at time 10, -20 lands on 0.
    /// </summary>
    public void ChangeVideo(float value) {
        if (vPlayer.isPrepared) {
            if (vPlayer.time + value >= duration) {
                vPlayer.time = duration - 1f;
            } else if (vPlayer.time + value < 0) {
                vPlayer.time = 0;
            } else {
                vPlayer.time += value;
            }
        }
    }

    /// <summary>
    /// Shows the backward indicator; Update hides both indicators after 80 playing frames.
    /// </summary>
    private void OnBackward(GameObject go) {
        ChangeVideo(-SeekDuration);
        isClickedWardBtn = true;
        BackwardImg.gameObject.SetActive(true);
        ForwardImg.gameObject.SetActive(false);
    }

    private void OnForward(GameObject go) {
        ChangeVideo(SeekDuration);
        isClickedWardBtn = true;
        BackwardImg.gameObject.SetActive(false);
        ForwardImg.gameObject.SetActive(true);
    }

    private void SetProgress() {
        if (ProgressBar != null) {
            if (progressImg != null) {
                // Fill is the played fraction, e.g. 30 of 120 seconds gives 0.25.
                progressImg.fillAmount = (float)(vPlayer.time / duration * 1f);
            }
            // The label shows remaining time: duration 125 at time 20 leaves 105, which prints as
            // "01:45".
            int currentPosition = (int)(duration - vPlayer.time);
            UIManager.Instance.Txt(PanelEnum.VideoPlayerPanel, "Time", IntToTimeStr(currentPosition));
        }
    }

    /// <summary>
    /// Called each playing frame and tracks subtitle entries by chineseIdx, assuming they are
    /// ordered by Start. The first block handles a backward seek: from the hidden state (-1) when
    /// time is back within the last entry, or when time is before the previous entry's End, it
    /// rescans from 0. For entries 0–5 and 6–10 at idx 1, seeking to 3 restarts at 0; entry 1
    /// starts at 6, above 3, so idx stays 0.
    /// </summary>
    private void SetChineseText() {
        if (chineseItemList == null || chineseItemList.Count == 0) {
            return;
        }
        int last = chineseItemList.Count - 1;
        if ((chineseIdx == -1 && vPlayer.time <= chineseItemList[last].End) || (chineseIdx > 0 && vPlayer.time < chineseItemList[chineseIdx - 1].End)) {
            chineseIdx = 0;
            // Advances to the last entry whose Start has been reached.
            while (chineseIdx < last && vPlayer.time >= chineseItemList[chineseIdx + 1].Start) {
                ++chineseIdx;
            }
            UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "ChineseText", true);
        }
        if (chineseIdx == -1) {
            return;
        }
        if ((chineseIdx+1 < chineseItemList.Count && vPlayer.time >= chineseItemList[chineseIdx+1].Start) || vPlayer.time > chineseItemList[chineseIdx].End) {
            ++chineseIdx;
            UIManager.Instance.Txt(PanelEnum.VideoPlayerPanel, "ChineseText", "");
        }
        if (chineseIdx < chineseItemList.Count) {
            if (vPlayer.time >= chineseItemList[chineseIdx].Start) {
                UIManager.Instance.Txt(PanelEnum.VideoPlayerPanel, "ChineseText", chineseItemList[chineseIdx].Text);
            }
            else {
                // A gap before the entry's Start shows blank text.
                UIManager.Instance.Txt(PanelEnum.VideoPlayerPanel, "ChineseText", "");
            }
        } else {
            // After the last entry the subtitle text is hidden, and it stays hidden until
            // playback moves back before the last entry ends.
            chineseIdx = -1;
            UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "ChineseText", false);
        }
    }

    /// <summary>
    /// Splits seconds as value / 60 and value % 60, each padded to two digits, e.g. 65 gives
    /// "01:05"; negatives show as "00:00".
    /// </summary>
    private string IntToTimeStr(int currentPosition) {
        if (currentPosition < 0) {
            currentPosition = 0;
        }
        int time = currentPosition;
        int seconds = time / 60;
        int minutes = time % 60;
        return (seconds < 10 ? ("0" + seconds) : seconds.ToString())
            + ":"
            + (minutes < 10 ? ("0" + minutes) : minutes.ToString());
    }


    #region 界面操作
    /// <summary>
    /// 打开课本
    /// </summary>
    /// <param name="data"></param>
    public void Open(VideoData data, bool isQuestVideo = false, int id = 0) {
        // questId and isQuestVideo steer OnFinishedYes, and vData feeds the reward and the
        // watched-time report; no task callback is set here, so the edu flow in
        // WhenPlayVideoFinished is used.
        questId = id;
        this.isQuestVideo = isQuestVideo;
        vData = data;
        SetOtherPanelVisible(false);

        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPlay", false);
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPause", true);

        UIManager.Instance.GetObject<UnityEngine.UI.Text>(PanelEnum.VideoPlayerPanel, "VideoTitleName").text = data.video_name;
        ZenretecCreate.main.IsVideoPlaying = true;

        // data.path is passed as the video name that playEDUVideo joins with the server prefix and
        // format suffix.
        playEDUVideo(data.path);
        PlaySound.StopBGSound();
        GameBase.instance.RegistGame(GameBase.GameType.triva);
        ZenretecKeyBoard.AddForbid3DScreenEventAnswer(this.gameObject);
        ZenretecKeyBoard.AddForbidVirtualKeyboardEventAnswer(this.gameObject);
        if (Camera.main != null) {
            // The main camera is disabled while the video shows and kept so ClosePanel can enable
            // it again.
            mainCamera = Camera.main;
            mainCamera.enabled = false;
        }
        if(Zenretec3DControl.main != null) {
            Zenretec3DControl.main.Zenretec3DPause(true);
        }
    }
    /// <summary>
    /// 开启课本
    /// </summary>
    /// <param name="path">视频地址</param>
    /// <param name="vName">视频名称</param>
    /// <param name="isShowFinished">是否显示Finished界面</param>
    public void Open(string path, string vName, bool isShowFinished, Action<bool> _taskCallback = null) {
        // Same setup as the other overload, but it passes the finished-screen flag and task
        // callback, which route completion through TaskCallback.
        SetOtherPanelVisible(false);

        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPlay", false);
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "btnPause", true);

        UIManager.Instance.GetObject<UnityEngine.UI.Text>(PanelEnum.VideoPlayerPanel, "VideoTitleName").text = vName;
        ZenretecCreate.main.IsVideoPlaying = true;

        playEDUVideo(path, isShowFinished, _taskCallback);
        PlaySound.StopBGSound();
        GameBase.instance.RegistGame(GameBase.GameType.triva);
        ZenretecKeyBoard.AddForbid3DScreenEventAnswer(this.gameObject);
        ZenretecKeyBoard.AddForbidVirtualKeyboardEventAnswer(this.gameObject);
        if (Camera.main != null) {
            mainCamera = Camera.main;
            mainCamera.enabled = false;
        }
        if(Zenretec3DControl.main != null) {
            Zenretec3DControl.main.Zenretec3DPause(true);
        }
    }

    /// <summary>
    /// Looks up a video path and name in the guide quest share data stored under md5 and opens it
    /// with a callback that sends "videoDone" to the Lua quest command for the yes button; nothing
    /// opens if the manager or data is missing.
    /// </summary>
    public void InitPlane(string md5) {
        this.md5 = md5;
        
        if (SingletonBehaviour<GuideQuestManager>.Instance != null)
        {
            var data = SingletonBehaviour<GuideQuestManager>.Instance.GetShareData(md5);
            if (data != null)
            {
                var path = data["NinjaQuestLine1_videoPath"];
                var vName = data["NinjaQuestLine1_videoName"];
                Open(path, vName, false, (isDone) =>
                {
                    if (isDone)
                    {
                        GuideQuestInterface.CallLua(md5, GuideQuestCMDManager.GetQuestCmd(FirstCmdType.VideoPlayerPanel, secondCmdType.yesBtn), "videoDone");
                    }
                });
            }
        }
    }
    
    /// <summary>
    /// Canvases are looked up only while their cached reference is null, so later calls reuse them;
    /// each found canvas is switched on or off together.
    /// </summary>
    private void SetOtherPanelVisible(bool value) {
        if (maps == null) {
            maps = UIManager.Instance.GetCanvasGo("ZenretecMaps");
        }
        if (maps != null) {
            maps.GetComponent<Canvas>().enabled = value;
        }
        if (bottomLayer == null) {
            bottomLayer = UIManager.Instance.GetCanvasGo("BottomLayer");
        }
        if (bottomLayer != null) {
            bottomLayer.GetComponent<Canvas>().enabled = value;
        }
        if (inputCanvas2D == null) {
            inputCanvas2D = UIManager.Instance.GetCanvasGo("InputCanvas2D");
        }
        if (inputCanvas2D != null) {
            inputCanvas2D.GetComponent<Canvas>().enabled = value;
        }
    }
    #endregion


    /// <summary>
    /// Fits the video inside the frame while keeping its aspect ratio. In a 1600×900 frame (1.78) a
    /// 4:3 video (1.33) is narrower, so height stays 900 and width becomes 1200.
    /// </summary>
    private void ResetVideoSize(int vWidth, int vHeight) {
        RectTransform vRectTran = transform.Find("VideoFrame/video").gameObject.GetComponent<RectTransform>();
        int winWith = (int)vRectTran.rect.width;
        int winHeight = (int)vRectTran.rect.height;

        float winRatio = (float)winWith / winHeight;
        float vRatio = (float)vWidth / vHeight;
        if (vRatio < winRatio) {
            vHeight = winHeight;
            vWidth = (int)(vHeight * vRatio);
        }
        else {
            vWidth = winWith;
            vHeight = (int)(vWidth / vRatio);
        }
        Debug.Log("modify_width_height:" + vWidth + " , " + vHeight);
        vRectTran.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, vWidth);
        vRectTran.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, vHeight);
    }

    /// <summary>
    /// Every load replaces the task callback and finished-screen flag, so a retry must pass them
    /// again, as ErrorReceived does.
    /// </summary>
    private void playEDUVideo(string videoName, bool isShowFinished = false, Action<bool> _taskCallback = null) {
        TaskCallback = _taskCallback;
        isShowFinishedInOnboarding = isShowFinished;
        currentVideoName = videoName;
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "LoadingText", true);
        // The URL is VideoServerIP + name + VideoFormat.
        string strPath = EduDataManager.Instance.VideoServerIP + videoName + EduDataManager.Instance.VideoFormat;
        Debug.Log("load path:" + strPath);
        vPlayer.url = strPath;
        // Removing before adding keeps one handler of each, even when a retry calls this again.
        vPlayer.errorReceived -= ErrorReceived;
        vPlayer.errorReceived += ErrorReceived;
        vPlayer.prepareCompleted -= Prepared;
        vPlayer.prepareCompleted += Prepared;
        vPlayer.Prepare();

        // The substring starts at the last slash and keeps it, e.g. "lessons/intro" gives "/intro"
        // and the asset "Config/Chinese/intro"; videoName must contain a slash here.
        string configName = videoName.Substring(videoName.LastIndexOf("/"));
        TextAsset chineseText = ResourceManager.Load<TextAsset>("Config/Chinese" + configName, false);
        UIManager.Instance.SetActive(PanelEnum.VideoPlayerPanel, "ChineseText", chineseText != null);
        // Without a subtitle file the index is -1 and the list null, which SetChineseText treats
        // as nothing to show.
        chineseIdx = (chineseText != null ? 0 : -1);
        chineseItemList = (chineseText != null ? Json.DeserializeJson<List<VideoChineseConfig>>(chineseText.text) : null);
    }

    /// <summary>
    /// All per-frame work runs only while the player is playing, so pauses and preparation freeze
    /// progress, subtitles and end detection.
    /// </summary>
    void Update() {
        if (vPlayer.isPlaying) {
            // Wall-clock seconds since startPlayTime, so seeking does not change it.
            WatchedTime = (int)(DateTime.Now - startPlayTime).TotalSeconds;
            SetProgress();
            SetChineseText();
            if (isClickedWardBtn) {
                wardVisibleCount++;
                if (wardVisibleCount == 80) {
                    isClickedWardBtn = false;
                    wardVisibleCount = 0;
                    BackwardImg.gameObject.SetActive(false);
                    ForwardImg.gameObject.SetActive(false);
                }
            }

            // Playback counts as finished once remaining time is within CompleteMissTime; stopping
            // afterwards ends the isPlaying frames.
            if (duration - vPlayer.time <= CompleteMissTime) {
                PlayCompleted(null);
                vPlayer.Stop();
            }
        }
    }

    /// <summary>
    /// Resets the quest settings and the shared video record.
    /// </summary>
    private void Destory() {
        vData = null;
        isQuestVideo = false;
        questId = 0;
    }

}
