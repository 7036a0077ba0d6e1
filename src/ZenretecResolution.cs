/*
 * Sizes the Windows player window from the primary screen size, read through User32
 * GetSystemMetrics. It starts at 60% of the screen height with a 16:9 aspect. Each frame it checks
 * whether the window was resized by 15 px or more, rebuilds the other side from the aspect, and
 * applies the size in a coroutine. The changeing flag blocks new checks until that coroutine reads
 * the real size back. SetOrientation switches between a 9:16 portrait aspect and the screen's own
 * landscape aspect.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;

public class ZenretecResolution : MonoBehaviour {

    [DllImport("User32.dll", EntryPoint = "GetSystemMetrics")]
    public static extern IntPtr GetSystemMetrics(int nIndex);

    /// <summary>
    /// Windows metric indexes for the primary screen width and height.
    /// </summary>
    private const int SM_CXSCREEN = 0;
    private const int SM_CYSCREEN = 1;

    private int currentScreenWidth;
    private int currentScreenHeight;

    private int maxScreenHeight;
    private int maxScreenWidth;

    private bool changeing;

    public bool isDebug;

    public static ZenretecResolution main;

    private void Awake()
    {
        main = this;
    }

    void Start () {
        SetResolution();
    }

    private void Update()
    {
        CorrectionResolution();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        main = null;
    }

    private void SetResolution()
    {
        maxScreenWidth = (int)((int)GetSystemMetrics(SM_CXSCREEN));
        maxScreenHeight = (int)(int)GetSystemMetrics(SM_CYSCREEN);

        // For a 1920x1080 screen, height is 648 and width is 16*648/9 = 1152.
        currentScreenHeight = (int)(maxScreenHeight * 0.6f);
        currentScreenWidth = (int)((specificValueWidth * currentScreenHeight) / specificValueHeight);

        Screen.SetResolution(currentScreenWidth, currentScreenHeight, false);
    }

    private void CorrectionResolution()
    {
        // Stops another coroutine from starting while one is waiting for the frame end.
        if (changeing) return;

        // 监测当前窗口是否因为各种原因改变了长宽
        if (Mathf.Abs(currentScreenWidth - Screen.width) >= OFFSET_VALUE)
        {
            // Width is checked first and wins if both sides changed. At 1152x648, a drag to width
            // 1300 gives height 9*1300/16 = 731. A zero width skips the recompute but still
            // reapplies.
            if(Screen.width > 0)
            {
                currentScreenWidth = Screen.width;
                currentScreenHeight = (int)((specificValueHeight * currentScreenWidth) / specificValueWidth);   //（监测到宽度有变化）重新计算当前高度
            }

            StartCoroutine(ChangeResolution());
        }
        else if (Mathf.Abs(currentScreenHeight - Screen.height) >= OFFSET_VALUE)
        {
            if (Screen.height > 0)
            {
                currentScreenHeight = Screen.height;
                currentScreenWidth = (int)((specificValueWidth * currentScreenHeight) / specificValueHeight);   //（监测到高度有变化）重新计算当前宽度
            
            }
            StartCoroutine(ChangeResolution());

        }
    }

    private float specificValueWidth = 16f;
    private float specificValueHeight = 9f;

    /// <summary>
    /// Size differences under 15 px are ignored.
    /// </summary>
    int OFFSET_VALUE = 15;

    /// <summary>
    /// 退出全屏模式
    /// </summary>
    /// <returns>是否退出</returns>
    public bool ExitFullScreen()
    {
        if (Screen.fullScreen)
        {
            // Shrinks to 80% of the fullscreen size without re-applying the aspect.
            currentScreenWidth = (int)(Screen.width * 0.8);
            currentScreenHeight = (int)(Screen.height * 0.8);
            StartCoroutine(ChangeResolution());

            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置ui放方向
    /// </summary>
    /// <param name="isLandscape">横屏时为true</param>
    public void SetOrientation(bool isLandscape)
    {
        // 因为获取的是同一个实例，所以先判断物体是否存在，避免报error
        if (this == null) return;

        // Portrait uses 9:16. Landscape uses the screen's own ratio, e.g. 1920:1080.
        var tempH = 9f;
        var tempV = 16f;
        if (isLandscape)
        {
            tempH = (float)maxScreenWidth;
            tempV = (float)maxScreenHeight;
        }

        // Resizes only when the aspect changes and the rebuilt width differs from the current one.
        if (specificValueWidth != tempH || specificValueHeight != tempV)
        {
            specificValueWidth = tempH;
            specificValueHeight = tempV;

            var temp = (int)((specificValueWidth * currentScreenHeight) / specificValueHeight);
            if (currentScreenWidth != temp)
            {
                currentScreenWidth = temp;
                StartCoroutine(ChangeResolution());
            }
        }
    }

    private IEnumerator ChangeResolution()
    {
        changeing = true;

        if (isDebug)
        {
            Screen.SetResolution(currentScreenWidth, currentScreenHeight, false);
        }
        else
        {
            // Portrait heights are clamped to 40–80% of the screen height, which is 432–864 on a
            // 1080-pixel screen, and the width is rebuilt to match.
            if (specificValueWidth < specificValueHeight)
            {
                if(currentScreenHeight >= maxScreenHeight * 0.8)
                {
                    currentScreenHeight = (int)(maxScreenHeight * 0.8);
                    currentScreenWidth = (int)((specificValueWidth * currentScreenHeight) / specificValueHeight);
                }else if(currentScreenHeight < maxScreenHeight * 0.4)
                {
                    currentScreenHeight = (int)(maxScreenHeight * 0.4);
                    currentScreenWidth = (int)((specificValueWidth * currentScreenHeight) / specificValueHeight);
                }

                Screen.SetResolution(currentScreenWidth, currentScreenHeight, false);
            }
            else
            {
                // Landscape goes fullscreen once the target reaches the screen height or width.
                Screen.SetResolution(currentScreenWidth, currentScreenHeight, (currentScreenHeight >= maxScreenHeight || currentScreenWidth >= maxScreenWidth));
            }
        }

        // Waits for the frame end, then stores the size the window actually got, so the next check
        // compares against it.
        yield return new WaitForEndOfFrame();

        changeing = false;
        currentScreenWidth = Screen.width;
        currentScreenHeight = Screen.height;
    }
}
