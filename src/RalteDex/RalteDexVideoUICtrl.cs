/*
 * Plays one help or public video inside a UI panel, with an SRT subtitle overlay, a progress bar
 * and a remaining-time label. In the help path, GetSubtitle sets the title and downloads the
 * subtitle file. InitSubtitle parses it into millisecond cues and then calls InitMovie. Prepared
 * sets duration and starts playback. PlayPublicMove skips subtitles and goes straight to InitMovie
 * with the URL as given. Each frame, Update drives the bar, the countdown and the current cue, and
 * it ends playback with under one second left. PlayEnd then schedules HideMovie, which restores
 * the camera field of view, destroys the panel and reports completion through moveOver.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using FenreLin;
using FenreLin.UI;

namespace RalteDex
{
    public class RalteDexVideoUICtrl :MonoBehaviour 
    {
        public Text subtitleText;
        public Text vedioTitle;
        public ZenretecButtonPlus mSkip;
        /// <summary>
        /// Parsed cues in file order, with times in milliseconds. GetTimeData scans this list.
        /// </summary>
        List<ZenretecSrtModel> subtitleList = new List<ZenretecSrtModel>();
        public Image sliderImage;
        private VideoPlayer vPlayer;
        private Camera mainCamera;
        /// <summary>
        /// Field of view saved in Start and put back in HideMovie.
        /// </summary>
        float oldCamerFieldView;
        /// <summary>
        /// Video length in seconds. It stays 0 until Prepared runs, and Update only reads it while
        /// the player is playing.
        /// </summary>
        private float duration;
        RaltedexData helpdata;
        /// <summary>
        /// Completion callback set only by PlayPublicMove. HideMovie invokes it with true.
        /// </summary>
        Action<bool> moveOver;
        
        /// <summary>
        /// Pending subtitle handlers keyed by the full request URL, including its time query. Only
        /// the first handler added for a URL starts a request.
        /// </summary>
        public Dictionary<string, List<DownloadSubtitle>> subtitleHandeList = new Dictionary<string, List<DownloadSubtitle>>();
        public delegate void DownloadSubtitle(string sub);
        public GameObject loading;
        
        private void OnDestroy()
        {
            // Reverts the frame-rate setting that Start switched on.
            ZenretecCreate.SetFpsTargetFrameRate(false);
            vPlayer = null;
            mSkip = null;
            sliderImage = null;
            subtitleList.Clear();
        }
        void Start ()
        {
            // The camera field of view is forced to 1 here and is restored only in HideMovie.
            ZenretecCreate.SetFpsTargetFrameRate(true);
            UIManager.BindButtonEvent(this, mSkip, Skip);
            vPlayer = GetComponent<VideoPlayer>();
            UIManager.Instance.AddMEvt("RalteDexVideoPanel","btnPlay",this,UIEventType.mouseClick,OnPlayVideo);
            UIManager.Instance.AddMEvt("RalteDexVideoPanel","btnPause",this,UIEventType.mouseClick,OnPuaseVideo);
            mainCamera = CameraController.main.m_Camera.GetComponent<Camera>();
            if (mainCamera != null)
            {
                oldCamerFieldView = mainCamera.fieldOfView;
                mainCamera.fieldOfView = 1;
            }
            loading.SetActive(true);
        }
        
        /// <summary>
        /// The skip button hides the panel and runs the same end path as natural completion.
        /// </summary>
        void Skip (GameObject go)
        {
            gameObject.SetActive(false);
            loading.SetActive(true);
            PlayEnd();
        }
        
        void OnPuaseVideo(GameObject obj)
        {
            if (vPlayer.isPlaying)
            {
                vPlayer.Pause();
            }
            UIManager.Instance.SetActive("RalteDexVideoPanel","btnPlay",true);
            UIManager.Instance.SetActive("RalteDexVideoPanel","btnPause",false);
        }

        void OnPlayVideo(GameObject obj)
        {
            if (!vPlayer.isPlaying)
            {
                vPlayer.Play();
            }
            UIManager.Instance.SetActive("RalteDexVideoPanel","btnPlay",false);
            UIManager.Instance.SetActive("RalteDexVideoPanel","btnPause",true);
        }
        
        /// <summary>
        /// Formats whole seconds as mm:ss. For example, 125 gives "02:05", and negative input gives
        /// "00:00". Minutes are not capped, so 6000 seconds gives "100:00".
        /// </summary>
        private string IntToTimeStr(int currentPosition)
        {
            if (currentPosition < 0)
            {
                currentPosition = 0;
            }
            var time = currentPosition;
            var minute = time / 60;
            var hh = time % 60;
            string timestr = ((minute < 10) ? "0" + minute : minute.ToString()) + ":" + ((hh < 10) ? "0" + hh : hh.ToString());
            return timestr;
        }

        void Update ()
        {
            if (vPlayer != null && vPlayer.isPlaying)
            {
                // Fraction of the video played, from 0 to 1, drawn as the image fill.
                float scale = (float) (vPlayer.time / duration);
                sliderImage.fillAmount = scale;
                // Remaining seconds, truncated toward zero.
                int time = (int)(duration - vPlayer.time);
                UIManager.Instance.Txt("RalteDexVideoPanel","Time", IntToTimeStr(time));
                // Converted to milliseconds to match the cue times.
                float currentTime = (float)(vPlayer.time)*1000;
                PlaySubtitle(currentTime);
                // Runs every frame and keeps the player's object last among its siblings.
                vPlayer.transform.SetAsLastSibling();
                // Playback is cut off once less than one second remains, rather than waiting for
                // the player to reach the last frame.
                if (duration - vPlayer.time < 1)
                {
                    vPlayer.Stop();
                    PlayEnd();
                }
            }
        }
        
        private void PlayEnd()
        {
            if (vPlayer != null && vPlayer.isPlaying)
            {
                vPlayer.Stop();
            }
            // The panel is torn down after a 0.2 second delay, through Invoke.
            Invoke("HideMovie",0.2f);
        }

        private void HideMovie()
        {
            if (vPlayer!=null)
            {
                vPlayer.gameObject.SetActive(false);
            }
            if (mainCamera != null)
            {
                mainCamera.fieldOfView = oldCamerFieldView;
            } 
            UIManager.Instance.DestroyPlane(PanelEnum.RalteDexVideoPanel, false);
            if (moveOver != null)
            {
                moveOver(true);
            }
        }

        /// <summary>
        /// Points the player at a URL and starts preparing it. When isHelp is true, the URL is
        /// treated as a path on the video server and prefixed with its address. The play and pause
        /// buttons are set to the playing state right away, before preparation finishes.
        /// </summary>
        public void InitMovie(string url,bool isHelp=true)
        {
            if (vPlayer == null)
            {
                vPlayer = GetComponent<VideoPlayer>();
            }
            if (vPlayer != null)
            {
                sliderImage.fillAmount = 0;
                // Releases the render texture before the new URL is loaded.
                vPlayer.targetTexture.Release();
                var movieUrl = url;
                if (isHelp)
                {
                    movieUrl = (ZenretecTools.GetNewWebV6Url(EduDataManager.Instance.VideoServerIP + url));
                }
                vPlayer.url = movieUrl;
                // Prepared unsubscribes itself, so calling InitMovie again does not stack
                // handlers.
                vPlayer.prepareCompleted += Prepared;
                vPlayer.Prepare();
                vPlayer.GetComponentInChildren<TweenBase>().isPlay = true;
                UIManager.Instance.SetActive("RalteDexVideoPanel", "btnPlay",false);
                UIManager.Instance.SetActive("RalteDexVideoPanel", "btnPause",true);
            }
        }

        void Prepared(VideoPlayer player)
        {
            loading.SetActive(false);
            vPlayer.prepareCompleted -= Prepared;
            // frameCount divided by frameRate gives the length in seconds. For example, 1500
            // frames at 25 fps gives 60.
            duration = vPlayer.frameCount / vPlayer.frameRate;
            vPlayer.Play();
        }
        
        /// <summary>
        /// Starts the help path. The title shows the text after the first underscore when there is
        /// one: "intro_Braking" shows "Braking", and "a_b_c" shows "b". The subtitle URL is
        /// relative to the video server, and InitSubtitle runs when the download finishes.
        /// </summary>
        public void GetSubtitle(string url,RaltedexData data)
        {
            if (data!=null)
            {
                helpdata = data;
                var titleName = data.title;
                if (titleName.Contains("_"))
                {
                    var arr = titleName.Split('_');
                    if (arr.Length>=2)
                    {
                        titleName = arr[1];
                    }
                }
                vedioTitle.text = titleName;
            }
            DownSubtitle(ZenretecTools.GetNewWebV6Url(EduDataManager.Instance.VideoServerIP+ url), InitSubtitle);
        }

        private void DownSubtitle(string url,DownloadSubtitle download)
        {
            // The query value is ticks / 600,000,000, which is one unit per minute because a tick
            // is 100 ns. Requests in the same minute therefore share a URL.
            url = url + "?v=" + DateTime.Now.Ticks / 600000000;
            if (!subtitleHandeList.ContainsKey(url))
            {
                subtitleHandeList[url] = new List<DownloadSubtitle>();
            }
            var tmpDown = new DownloadSubtitle(download);
            subtitleHandeList[url].Add(tmpDown);
            // A handler added while a request for the same URL is still pending only joins the
            // list. No second request is sent.
            if (subtitleHandeList[url].Count!=1)
            {
                return;
            }
            try
            {
                HTTPRequest req = new HTTPRequest(new Uri(url), (request, resq) =>
                {
                    // On an empty reply or a failed request, every pending entry is cleared and
                    // the handler gets an empty string. That way the video still starts.
                    if (resq == null || string.IsNullOrEmpty(resq.DataAsText))
                    {
                        subtitleHandeList.Clear();
                        download(string.Empty);
                        return;
                    }
                    string sub = resq.DataAsText;
                    download(sub);
                    if (subtitleHandeList.ContainsKey(url))
                    {
                        subtitleHandeList.Remove(url);
                    }
                });
                req.Send();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + "helpVideo download Subtitle error!   url:" + url);
            }
        }

        private void InitSubtitle(string sub)
        {
            if (!CheckDownLoadError(sub))
            {
                if (!string.IsNullOrEmpty(sub))
                {
                    var cues = sub.Split(new[] { "\r\n\r\n" }, StringSplitOptions.None);
                    if (cues!=null)
                    {
                        for (int i = 0; i < cues.Length; i++)
                        {
                            if (string.IsNullOrEmpty(cues[i]))
                            {
                                continue;
                            }
                            var data = cues[i].Split(new string[] { "\r\n" }, StringSplitOptions.None);
                            if (data.Length>=3)
                            {
                                ZenretecSrtModel srt = new ZenretecSrtModel();
                                // Fixed offsets assume "HH:MM:SS,mmm --> HH:MM:SS,mmm". For
                                // example, "00:01:02,500 --> 00:01:05,000" gives a begin of (60 +
                                // 2) × 1000 + 500 = 62500 and an end of 65000.
                                var timingLine = data[1];
                                int hour = int.Parse(timingLine.Substring(0, 2));
                                int minute = int.Parse(timingLine.Substring(3, 2));
                                int second = int.Parse(timingLine.Substring(6, 2));
                                int milliSecond = int.Parse(timingLine.Substring(9, 3));
                                int beginTime = ((hour * 3600 + minute * 60 + second) * 1000 + milliSecond);
                                
                                int endHour = int.Parse(timingLine.Substring(17, 2));
                                int endMinute = int.Parse(timingLine.Substring(20, 2));
                                int endSecond = int.Parse(timingLine.Substring(23, 2));
                                int endMilliSecond = int.Parse(timingLine.Substring(26, 3));
                                int endTime = ((endHour * 3600 + endMinute * 60 + endSecond) * 1000 + endMilliSecond);

                                srt.BeginTime = beginTime;
                                srt.EndTime = endTime;
                                
                                string content = null;
                                // Text lines are joined with no separator. Appending to the null
                                // start value produces just the first line.
                                for (int j = 2; j < data.Length; j++)
                                {
                                    content += data[j];
                                }
                                srt.SrtContent = content;
                                subtitleList.Add(srt);
                            }
                        }
                    }
                }
                else{Debug.LogError("Help video subtitle file download failed! IS NULL  !"+ZenretecTools.GetNewWebV6Url(EduDataManager.Instance.VideoServerIP+ helpdata.url_subtitle));}
            }
            else
            {
                Debug.LogError("Help video subtitle file download failed! URL error!"+ZenretecTools.GetNewWebV6Url(EduDataManager.Instance.VideoServerIP+ helpdata.url_subtitle));
            }
            // This runs on every outcome, so playback does not depend on the subtitles.
            InitMovie(helpdata.url_video);
        }
       
        private bool CheckDownLoadError(string sub)
        {
            // This is a case-insensitive search for the not-found marker anywhere in the text. An
            // empty string returns false and falls through to the empty-text branch.
            return sub.IndexOf("404 Not Found", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void PlaySubtitle(float time1)
        {
            var item = GetTimeData(time1);
            if (item!=null)
            {
                subtitleText.text = item.SrtContent;
            }
            else
            {
                subtitleText.text = "";
            }
        }
        
        /// <summary>
        /// Returns the first cue whose begin is at or before the time and whose end is after it, so
        /// the end time is exclusive. It returns null between cues, which clears the label.
        /// </summary>
        ZenretecSrtModel GetTimeData(float time1)
        {
            if (subtitleList!=null)
            {
                for (int i = 0; i < subtitleList.Count; i++)
                {
                    if (subtitleList[i] != null && subtitleList[i].BeginTime <= time1 && subtitleList[i].EndTime > time1)
                    {
                        return subtitleList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Plays a video from a URL used as given, with no subtitle download. callback runs once
        /// the panel has been torn down.
        /// </summary>
        public void PlayPublicMove(string url, Action<bool> callback)
        {
            moveOver = callback;
            Debug.LogError("url:" + url);
            InitMovie(url, false);
        }
    }
}
