/*
 * Drives two UI features of the logged-in program through the shared SocketFixture: the Fps
 * overlay's rate, its running average and the report it uploads, and the CaptureScreen photo
 * panel's buttons. The first test stretches game time so that every frame has the same length, and
 * it watches the fixture server's output for the upload. The second test walks the panel through
 * opening a shot, keeping it, refusing one, and sharing once a friend exists. Each test puts back
 * the statics it changes in its finally block.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The FPS overlay and the photo panel in the logged-in program.</summary>
public class ToolTests : IClassFixture<SocketFixture>
{
    readonly SocketFixture app;

    public ToolTests(SocketFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void TheAverageTakes61SamplesAndTheReportGoesAfter1000()
    {
        var go = new GameObject("Fps");
        // The component is added while the object is inactive, so Awake and OnEnable run only on
        // activation, after the Content text is wired.
        go.SetActive(false);
        var fps = go.AddComponent<Fps>();
        fps.goContent = new GameObject("Content", typeof(Text));
        fps.txtContent = fps.goContent.GetComponent<Text>();
        go.SetActive(true);
        fps.CalAverageFps = true;
        fps.ShowOrHide(true);
        // Saved here so the finally block can restore the global clock for later tests.
        float scale = Time.timeScale, maxDelta = Time.maximumDeltaTime;
        string report = null;
        // Keeps only the latest server line that mentions uploadUserFps; the loop below polls it.
        app.server.Output = line => { if (line.Contains("uploadUserFps")) report = line; };
        try
        {
            // Every frame lasts half a second of game time: 2 fps, a sample every second frame
            // from the third on.
            Time.maximumDeltaTime = 1f / 65536;
            // 1/65536 s times a scale of 32768 gives 0.5 s of game time per frame, which is 2 fps.
            Time.timeScale = 32768;
            Player.Run(121, 0);
            // Samples fall on frames 3, 5, … 121, which makes 60 samples, so the average still
            // holds its starting 30. Two more frames add the 61st sample, and the average becomes
            // 2.
            Assert.Equal(30, Fps.averageFps);
            Assert.StartsWith("2fps", fps.txtContent.text);
            Player.Run(2, 0);
            Assert.Equal(2, Fps.averageFps);

            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Runs one frame at a time until the upload is seen, and fails after 180 s of real
            // time.
            while (report == null)
            {
                Assert.True(clock.Elapsed.TotalSeconds < 180, "no report");
                Player.Run(1, 0);
            }
            Assert.Contains("\"user_id\":" + SocketFixture.UserId, report);
            Assert.Contains("\"fps\":[2,2,2,", report);
        }
        finally
        {
            app.server.Output = null;
            Time.timeScale = scale;
            Time.maximumDeltaTime = maxDelta;
            // Both values are static, so they are set back to 30 for any test that runs later.
            Fps.fps = 30;
            Fps.averageFps = 30;
            Object.Destroy(go);
        }
    }

    [Fact]
    public void ThePhotoPanelsButtons()
    {
        var panel = UIManager.Instance.GetPlane<CaptureScreen>(PanelEnum.ScreenshotPanel.ToString());
        Assert.False(panel.gameObject.activeSelf);
        // The frame after the call lets the camera and button change take effect.
        ScreenShotManager.main.SetCameraAndButtton(true);
        Player.Run(1, 0);

        // number is zero-based, so 0 of amount 3 is titled [1/3].
        var shot = new ScreenShotData { number = 0, amount = 3, nickname = "tester", image_id = "p9" };
        panel.OpenShotUI(shot);
        Assert.Equal("Photo [1/3]", panel.Title_txt.text);
        Assert.Equal("Photo ID: p9", panel.photoId_txt.text);
        // The share button stays hidden while the friend list is empty. The later block adds a
        // friend and sees it appear.
        Assert.False(panel.shareAndSaveBtn.gameObject.activeSelf);

        bool? kept = null;
        panel.OpenShotPOP(new Texture2D(2, 2), ok => kept = ok);
        Assert.Equal(0, panel.TakedPhoto.GetComponent<CanvasGroup>().alpha);
        // OK reports true to the callback, closes the pop-up and clears its sprite.
        panel.ShotOK.onClick.Invoke();
        Assert.True(kept);
        Assert.False(panel.ShotPopUp.gameObject.activeSelf);
        Assert.Null(panel.ShotPic.sprite);

        // With the camera off and not ready, refusing a pop-up opened with a null texture makes
        // the manager ready again and leaves the panel open.
        ScreenShotManager.main.IsReadyForShot = false;
        ScreenShotManager.main.SetCameraAndButtton(false);
        panel.OpenShotPOP(null, ok => kept = ok);
        panel.ShotNo.onClick.Invoke();
        Assert.True(ScreenShotManager.main.IsReadyForShot);
        Assert.True(panel.gameObject.activeSelf);

        // The friend list is shared DataPool state, so the finally block clears it.
        DataPool.GetFriendDataList().Add(new FriendDataModel());
        try
        {
            panel.OpenShotUI(shot);
            Assert.True(panel.shareAndSaveBtn.gameObject.activeSelf);
            kept = null;
            panel.OpenShotPOP(new Texture2D(2, 2), ok => kept = ok);
            panel.shareAndSaveBtn.onClick.Invoke();
            Assert.True(kept);
            // Sharing hands the same ScreenShotData instance to the friend list plane.
            Assert.Same(shot, UIManager.Instance.GetPlane<QuestShareFriendListPlane>(PanelEnum.QuestShareFriendListPlane.ToString()).shotData);
        }
        finally
        {
            DataPool.GetFriendDataList().Clear();
        }
    }
}
