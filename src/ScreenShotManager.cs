/// <summary>
/// The photo function: its panel (ScreenshotPanel) stays hidden until the player takes a photo.
/// </summary>
public class ScreenShotManager : SingletonBehaviour<ScreenShotManager>
{
    public void Init()
    {
        UIManager.Instance.SetActivePanel(PanelEnum.ScreenshotPanel.ToString(), false);
    }
}
