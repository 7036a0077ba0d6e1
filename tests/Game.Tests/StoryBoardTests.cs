using StoryBoardSpace;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The new player's story board, played over the login scene before the register form.</summary>
public class StoryBoardTests : IClassFixture<LoginFixture>
{
    readonly LoginFixture app;

    public StoryBoardTests(LoginFixture app)
    {
        this.app = app;
    }

    void SkipTo(PictureState picture)
    {
        StoryBoardManager.main.btnSkip.onClick.Invoke();
        app.RunUntil(() => StoryBoardAnimProcessController.Instance != null && StoryBoardAnimProcessController.Instance.myPic == picture, 10);
    }

    [Fact]
    public void ThePicturesLoadTheirModelsAreSkippedAndTheExitOpensTheRegisterForm()
    {
        SceneManager.LoadScene("NewStoryBoard");
        StoryBoardManager board = StoryBoardManager.main;
        try
        {
            app.RunUntil(() => board.models.ContainsKey("1_City") && board.models["1_City"].activeSelf && StoryBoardAnimProcessController.Instance != null, 10);
            Assert.Equal(new Vector3(20f, 100f, 0f), board.models["1_Farm"].transform.position);

            SkipTo(PictureState.Picture2);
            app.RunUntil(() => board.models.ContainsKey("3_Pic3_Fireballoonstation-building"), 10);
            Assert.False(board.models.ContainsKey("1_City"));
            SkipTo(PictureState.Picture3);
            Assert.True(board.models["3_Pic3_Fireballoonstation-building"].activeSelf);
            SkipTo(PictureState.Picture4);
            SkipTo(PictureState.Picture5);
            app.RunUntil(() => board.models.ContainsKey("1_City"), 10);
            Assert.False(board.models["3_Pic3_Fireballoonstation-building"].activeSelf);

            // The last picture, whatever name its number gives: its models go but the first picture's.
            SkipTo(PictureState.Picture6);
            Assert.NotNull(board.transform.Find("Picture6_City"));
            app.RunUntil(() => !board.models.ContainsKey("5_Pirates") && !board.models.ContainsKey("4_Pic4_HaiDao"), 10);
            Assert.True(board.models["1_City"].activeSelf);

            board.btnExit.onClick.Invoke();
            Assert.True(LoginControl.main.gameObject.activeSelf);
            Assert.True(LoginControl.main.isRegist);
            app.RunUntil(() => board == null && UIManager.Instance.GetPlaneGameObject("LoginPlane") != null, 10);
        }
        finally
        {
            StoryBoardAnimProcessController.currentPic = PictureState.Picture1;
        }
    }
}
