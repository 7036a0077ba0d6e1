/*
 * Runs a benchmark of chunk building: the user enters a chunk size and a count, and the script
 * builds a count-cubed grid of chunks, a fixed number each frame, then shows total and per-chunk
 * build time. GenerateChunk fills createList and starts the timer, Update drains the list through
 * World.SetChunk and reports when it empties, and Clear resets the UI and the world. SetFps
 * refreshes the frame counter every frame.
 */
using CustomData;
using CustomData.Map;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图构建测试
/// </summary>
public class ChunkTest : MonoBehaviour
{
    public GameObject panel;
    public Text FpsText;
    public InputField chunkSize;
    public InputField number;
    public Text hint;
    public Text TTimeText;
    public Text ATimeText;
    public GameObject backBtn;
    /// <summary>
    /// 每帧创建几个
    /// </summary>
    public int MAX_CREATE_COUNT = 1;

    public static int fps;

    int count;
    float time;
    bool isCreating;
    DateTime startTime;
    DateTime endTime;

    List<WorldPos> createList = new List<WorldPos>();

    void Start()
    {
        Application.targetFrameRate = 0;
        World.Initialize(transform.Find("Chunks"));
        this.gameObject.AddComponent<MapCache>();
    }

    void OnDestroy()
    {
        panel = null;
        chunkSize = number = null;
        FpsText = hint = TTimeText = hint = null;
        if (createList != null)
            createList.Clear();
    }

    void Update()
    {
        SetFps();

        // Builds at most MAX_CREATE_COUNT chunks per frame, always taking the front of the list so
        // the order set in GenerateChunk is kept.
        for (int i = 0; i < MAX_CREATE_COUNT; i++)
        {
            if (createList.Count > 0)
            {
                World.SetChunk(createList[0]);
                createList.RemoveAt(0);
            }
        }

        // isCreating makes the timing report appear once per generation rather than every frame
        // after the list empties.
        if (createList.Count == 0 && isCreating)
        {
            isCreating = false;
            endTime = DateTime.Now;
            double time = endTime.Subtract(startTime).TotalMilliseconds;
            TTimeText.gameObject.SetActive(true);
            TTimeText.text = "Total Time: " + string.Format("{0:N2}", time) + "ms";
            ATimeText.gameObject.SetActive(true);
            // The grid holds number³ chunks, so for number 3 and a total of 270 ms the average is
            // 270 / 27 = 10 ms.
            double atime = time / Mathf.Pow(int.Parse(number.text.Trim()), 3);
            ATimeText.text = "Average Time: " + string.Format("{0:N5}", atime) + "ms";
        }
    }

    void SetFps()
    {
        time += Time.deltaTime;
        count++;
        // Subtracting 1 instead of zeroing keeps the leftover fraction, so each published fps
        // covers close to one second.
        if (time > 1)
        {
            time -= 1;
            fps = count;
            count = 0;
        }
        FpsText.text = "Fps: " + fps;
    }

    /// <summary>
    /// 生成Chunk
    /// </summary>
    public void GenerateChunk()
    {
        try
        {
            // Non-integer input makes int.Parse throw, which the catch below turns into a hint.
            Chunk.chunkSize = int.Parse(chunkSize.text.Trim());
            int a = int.Parse(number.text.Trim());

            //生成按照 距离排序的create list
            WorldPosSort<WorldPos> sort = new WorldPosSort<WorldPos>(WorldPos.zero, (pos =>
            {
                return pos;
            }), true);

            for (int i = 0; i < a; i++)
            {
                // Integer division centres j on zero with exactly a values: a = 3 gives -1..1, a =
                // 4 gives -2..1.
                for (int j = -a / 2; j < Mathf.CeilToInt(a / 2f); j++)
                {
                    for (int k = 0; k < a; k++)
                    {
                        sort.Add(new WorldPos(i, j, k) * Chunk.chunkSize);
                    }
                }
            }
            createList = sort.DataList;

            isCreating = true;
            FpsText.gameObject.SetActive(true);
            panel.SetActive(false);
            backBtn.SetActive(true);
            // Places the camera above and behind the grid, centred on x, tilted 30 degrees down to
            // see all chunks.
            Camera.main.transform.position = new Vector3(Chunk.chunkSize * a / 2, Chunk.chunkSize * a, -Chunk.chunkSize * a);
            Camera.main.transform.eulerAngles = new Vector3(30, 0, 0);
            startTime = DateTime.Now;
        }
        catch
        {
            hint.text = "please input int";
        }
    }

    /// <summary>
    /// 清空地图
    /// </summary>
    public void Clear()
    {
        // Emptying the list stops Update from building more chunks, and clearing isCreating
        // suppresses a timing report.
        createList.Clear();
        World.DestroyAll();
        ATimeText.text = "";
        TTimeText.text = "";
        TTimeText.gameObject.SetActive(false);
        ATimeText.gameObject.SetActive(false);
        panel.SetActive(true);
        backBtn.SetActive(false);
        isCreating = false;
    }
}
