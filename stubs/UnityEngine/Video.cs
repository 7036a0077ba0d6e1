// Engine stand-in: UnityEngine.Video's VideoPlayer, with no picture. Prepare reads the file at url
// (http or a path); the video has one frame per byte of it at 30 frames a second. Play moves
// time on with the frames, Pause holds it, Stop goes back to the start, and the end stops it.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }

    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event EventHandler prepareCompleted;
        public event ErrorEventHandler errorReceived;

        public string url;
        public bool playOnAwake = true;
        public bool skipOnDrop = true;
        public VideoSource source;
        public VideoRenderMode renderMode;
        public Camera targetCamera;
        public RenderTexture targetTexture;

        public double time { get; set; }
        public ulong frameCount { get; private set; }
        public float frameRate { get; private set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        string preparing;
        bool playWhenPrepared;
        volatile int loaded = -1;
        volatile string error;

        public void Prepare()
        {
            if (isPrepared || preparing == url) return;
            preparing = url;
            loaded = -1;
            error = null;
            string target = url;
            new Thread(() =>
            {
                try
                {
                    if (target != null && target.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    {
                        using (var client = new WebClient()) loaded = client.DownloadData(target).Length;
                    }
                    else
                    {
                        loaded = File.ReadAllBytes(target).Length;
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }) { IsBackground = true }.Start();
        }

        public void Play()
        {
            if (!isPrepared)
            {
                playWhenPrepared = true;
                Prepare();
                return;
            }
            isPlaying = true;
        }

        public void Pause()
        {
            playWhenPrepared = false;
            isPlaying = false;
        }

        public void Stop()
        {
            playWhenPrepared = false;
            isPlaying = false;
            time = 0;
        }

        void Update()
        {
            if (preparing != null && error != null)
            {
                string message = error;
                preparing = null;
                error = null;
                errorReceived?.Invoke(this, message);
            }
            else if (preparing != null && loaded >= 0)
            {
                frameCount = (ulong)loaded;
                frameRate = 30f;
                preparing = null;
                isPrepared = true;
                prepareCompleted?.Invoke(this);
                if (playWhenPrepared) isPlaying = true;
            }
            else if (isPlaying)
            {
                time += Time.deltaTime;
                // Reaching the end only stops playback and pins time at the last frame. Unity's
                // VideoPlayer also has isLooping and a loopPointReached event for the end of the
                // video; this stub has neither.
                if (time >= frameCount / (double)frameRate)
                {
                    time = frameCount / (double)frameRate;
                    isPlaying = false;
                }
            }
        }
    }
}
