/*
 * Measures the frame rate once for each second of accumulated frame time, publishes it through
 * static fields and an FPS_Change event, and can show it in a UI text. Update adds up the
 * instantaneous rate of every frame and averages the total once more than a second has passed.
 * Each result goes into an upload batch, an optional rolling average and a display string that
 * appends render time from a RenderMs component on the main camera. Awake sets Instace, so other
 * code reaches the most recently woken instance through it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fps : MonoBehaviour
{
    #region public mono
    /// <summary>
    /// Last per-second rate; it is reassigned only when a new sample differs, which is also when
    /// FPS_Change is dispatched.
    /// </summary>
    public static float fps = 30;
    /// <summary>
    /// Mean over 61 per-second samples, refreshed only while CalAverageFps is on; it stays 30 until
    /// the first full window completes.
    /// </summary>
    public static float averageFps = 30;
    public static string fpsMs;
    public string content = "";
    #endregion

    #region public && protected && private mono
    public GameObject goContent;
    public Text txtContent;

    /// <summary>
    /// Per-second samples waiting for upload; they are sent and cleared once the list holds more
    /// than 1000 entries.
    /// </summary>
    private List<int> FpsData = new List<int>();
    private List<int> averageFpsData = new List<int>();
    #endregion

    #region private
    /// <summary>
    /// count, sum and time accumulate frames between samples; count and sum restart at zero, while
    /// time only drops by one second.
    /// </summary>
    private int count;
    private float sum;
    private float time;

    private bool isShowFps;
    private bool isShowTargetfps;
    private RenderMs renderMs;
    private bool calAverageFps;
    #endregion

    public class FpsInfo
    {
        public int user_id;
        public List<int> fps;
        public string fps_info = "[fps,int]"; // description for fps data

        /// <summary>
        /// user_id stays 0 when no user is logged in.
        /// </summary>
        public FpsInfo()
        {
            if (UserManager.current != null)
            {
                user_id = UserManager.current.ID;
            }
        }

        public FpsInfo(string info)
        {
            if (UserManager.current != null)
            {
                user_id = UserManager.current.ID;
            }

            fps_info = info;
        }
    }

    public bool showUserID;

    public static Fps Instace { get; private set; }

    /// <summary>
    /// Lazily finds the object tagged MainCamera and adds a RenderMs component if it lacks one; it
    /// returns null while no such camera exists and retries the lookup on every later access.
    /// </summary>
    public RenderMs RenderMs
    {
        get
        {
            if (renderMs == null)
            {
                GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");

                if (cameraObj != null)
                {
                    if (cameraObj.GetComponent<RenderMs>() == null)
                    {
                        cameraObj.AddComponent<RenderMs>();
                    }

                    renderMs = cameraObj.GetComponent<RenderMs>();
                }
            }

            return renderMs;
        }
    }

    private void OnDestroy()
    {
        renderMs = null;
        goContent = null;
        txtContent = null;
        if (FpsData != null)
        {
            FpsData.Clear();
        }

        if (averageFpsData != null)
        {
            averageFpsData.Clear();
        }
    }

    public bool CalAverageFps
    {
        get { return calAverageFps; }
        // Clearing first means each switch starts averaging from an empty window rather than
        // mixing old and new samples.
        set
        {
            averageFpsData.Clear();
            calAverageFps = value;
        }
    }

    void Awake()
    {
        // goContent is used below without a null check, so it has to be assigned before this
        // component wakes.
        Instace = this;

        // 移动端&&小窗口&&Editor展示情况下
        if (Application.isMobilePlatform)
        {
            goContent.transform.localScale = Vector3.one;
        }
        else
        {
            // PC端全屏展示情况下
            goContent.transform.localScale = Vector3.one * 0.5f;
        }
    }

    /// <summary>
    /// Always turns off the target-rate suffix; when showing, the text is refreshed at once from
    /// the last built content instead of waiting for the next sample.
    /// </summary>
    public void ShowOrHide(bool isOn)
    {
        isShowTargetfps = false;
        isShowFps = isOn;
        if (goContent != null && goContent.activeSelf != isShowFps)
        {
            goContent.SetActive(isShowFps);
        }

        if (isShowFps)
        {
            SetFpsShowContent();
        }
    }

    public void ShowOrHide()
    {
        isShowTargetfps = false;
        isShowFps = !isShowFps;
        if (goContent != null && goContent.activeSelf != isShowFps)
        {
            goContent.SetActive(isShowFps);
        }

        if (isShowFps)
        {
            SetFpsShowContent();
        }
    }

    /// <summary>
    /// ShowOrHide clears isShowTargetfps, so the flag is set only after that call, and only when
    /// the panel ended up shown.
    /// </summary>
    public void ShowOrHideTargetfps()
    {
        ShowOrHide();

        if (isShowFps)
        {
            isShowTargetfps = true;
        }
    }

    private void Update()
    {
        time += Time.deltaTime;
        sum += (1.0f / Time.deltaTime);
        count++;
        if (time > 1.0f)
        {
            // Example: at 0.02 s per frame, time passes one second on the 51st frame (1.02) and
            // sum is 51 × 50 = 2550, so count becomes floor(2550 / 51) = 50; count then holds this
            // sample's value.
            count = (int)Mathf.Floor(sum / count);
            FpsData.Add(count);

            if (calAverageFps)
            {
                averageFpsData.Add(count);

                // More than 60 means the average covers 61 samples, after which the window
                // restarts empty.
                if (averageFpsData.Count > 60)
                {
                    averageFps = 0;
                    foreach (int data in averageFpsData)
                    {
                        averageFps += data;
                    }

                    averageFps /= averageFpsData.Count;
                    averageFpsData.Clear();
                }
            }

            if (FpsData.Count > 1000)
            {
                FpsInfo postData = new FpsInfo();
                postData.fps = FpsData;
                PhpManager.main.SendProtocol(postData, WcUserFpsStatistical.uploadUserFps, null);
                FpsData.Clear();
            }

            fpsMs = everyFrame();

            if (isShowTargetfps)
            {
                content = count + "/" + Application.targetFrameRate + "fps";
            }
            else
            {
                content = count + "fps";
            }

            content += (fpsMs == "" || fpsMs == "0m") ? "" : " / " + fpsMs;

            if (showUserID && UserManager.current != null)
            {
                content += "_" + UserManager.current.ID;
            }

            // This compares against fps before it is updated below, so the text is rewritten only
            // when the rate differs from the previous sample; a change in render time or user ID
            // alone waits for such a sample.
            if (isShowFps && fps != count)
            {
                SetFpsShowContent();
            }

            // Always minus 1,and +1 want to save the rest value
            time -= 1.0f;

            if (fps != count)
            {
                fps = count;
                // 派发fps改变事件
                EventDispatcher.Instance.DispatchEvent(CommonEventType.FPS_Change, fps);
            }

            count = 0;
            sum = 0;
        }
    }

    private void SetFpsShowContent()
    {
        if (txtContent != null && content != txtContent.text)
        {
            txtContent.text = content;
        }
    }

    #region Memory,渲染帧数

    /// <summary>
    /// Get memory of current frame-占领内存变化
    /// </summary>
    private string Memory()
    {
        int memory = 0;
        if (UnityEngine.Profiling.Profiler.supported)
        {
            memory = (int)UnityEngine.Profiling.Profiler.usedHeapSize;
        }

        // Integer division turns bytes into whole megabytes, e.g. 52,428,800 becomes 50.
        memory = memory / 1024 / 1024;

        return memory + "ms";
    }

    /// <summary>
    /// Returns the render time from RenderMs with an ms suffix, or a placeholder message when no
    /// main camera is found.
    /// </summary>
    private string everyFrame()
    {
        if (RenderMs != null)
        {
            return RenderMs.ms + "ms";
        }

        return "No targetCamera";
    }
    #endregion
}
