/*
 * Plays the new player's story board over the login scene from LoginFixture. At each picture it
 * checks which models are loaded or shown, and it checks that Skip and Exit hide and come back on
 * a tap. It also checks the exit into the register form, whose new user then reaches the 3D world.
 * SkipTo presses Skip and pumps frames until the animation controller reports the requested
 * picture, so each step starts from a settled picture.
 */
using StoryBoardSpace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The new player's story board, played over the login scene before the register form, which logs the new user in.</summary>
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
            // Waits until picture one's city model is loaded and shown and the animation
            // controller exists.
            app.RunUntil(() => board.models.ContainsKey("1_City") && board.models["1_City"].activeSelf && StoryBoardAnimProcessController.Instance != null, 10);
            Assert.Equal(new Vector3(20f, 100f, 0f), board.models["1_Farm"].transform.position);

            // Skip and Exit hide after 10 s; a tap on the screen shows them again.
            app.RunUntil(() => !board.btnExit.gameObject.activeSelf, 15);
            Assert.False(board.btnSkip.gameObject.activeSelf);
            // One frame with the left button held down counts as a tap on the screen.
            Input.SetMouseButton(0, true);
            Player.Run(1, 10);
            Input.SetMouseButton(0, false);
            Assert.True(board.btnSkip.gameObject.activeSelf && board.btnExit.gameObject.activeSelf);

            SkipTo(PictureState.Picture2);
            app.RunUntil(() => board.models.ContainsKey("3_Pic3_Fireballoonstation-building"), 10);
            // By picture two, the first picture's city model has been unloaded.
            Assert.False(board.models.ContainsKey("1_City"));
            SkipTo(PictureState.Picture3);
            Assert.True(board.models["3_Pic3_Fireballoonstation-building"].activeSelf);
            SkipTo(PictureState.Picture4);
            SkipTo(PictureState.Picture5);
            // Picture five loads the city again and hides picture three's building.
            app.RunUntil(() => board.models.ContainsKey("1_City"), 10);
            Assert.False(board.models["3_Pic3_Fireballoonstation-building"].activeSelf);

            // The last picture, whatever name its number gives: its models go but the first picture's.
            SkipTo(PictureState.Picture6);
            Assert.NotNull(board.transform.Find("Picture6_City"));
            // Picture six unloads the models of pictures four and five but keeps the first
            // picture's city, and keeps it shown.
            app.RunUntil(() => !board.models.ContainsKey("5_Pirates") && !board.models.ContainsKey("4_Pic4_HaiDao"), 10);
            Assert.True(board.models["1_City"].activeSelf);

            board.btnExit.onClick.Invoke();
            Assert.True(LoginControl.main.gameObject.activeSelf);
            // Exit shows the login control in register mode; the board then goes away as the login
            // plane loads.
            Assert.True(LoginControl.main.isRegist);
            app.RunUntil(() => board == null && UIManager.Instance.GetPlaneGameObject("LoginPlane") != null, 10);

            // The register form: the new name registers through the web login and reaches the world.
            Assert.True(UIManager.Instance.GetGameObject(PanelEnum.LoginPlane, "AgeDial").activeInHierarchy);
            UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, "Input_RegName").text = "dora";
            UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, "Input_RegPassword").text = "pw";
            UIManager.Instance.GetObject<Button>(PanelEnum.LoginPlane, "Btn_regist").onClick.Invoke();
            // Registering logs the new user in and moves on to the Zenretec3D module, after which
            // the current user carries the new name.
            app.RunUntil(() => ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.Zenretec3D, 20);
            Assert.Equal("dora", UserManager.GetCurrentUser().Login_Name);
        }
        finally
        {
            // currentPic is static, so it is reset to Picture1 even when the test fails, and a
            // later load starts from the first picture.
            StoryBoardAnimProcessController.currentPic = PictureState.Picture1;
        }
    }
}
