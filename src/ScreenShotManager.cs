/// <summary>
/// The photo function: its panel (ScreenshotPanel) stays hidden until the player takes a photo.
/// </summary>
public class ScreenShotManager : SingletonBehaviour<ScreenShotManager>
{
    /// <summary>True when the camera may take the next photo.</summary>
    public bool IsReadyForShot { get; set; }

    public void Init()
    {
        UIManager.Instance.SetActivePanel(PanelEnum.ScreenshotPanel.ToString(), false);
    }

    /// <summary>Shows or hides the photo camera's panel with its buttons.</summary>
    public void SetCameraAndButtton(bool isActive)
    {
        UIManager.Instance.SetActivePanel(PanelEnum.ScreenshotPanel.ToString(), isActive);
    }
}
