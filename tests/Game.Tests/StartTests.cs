using LuaFramework;
using UnityEngine;
using Xunit;

public class StartTests : Scene
{
    [Fact]
    public void StartLoadsTheLanguageTableAndAddsTheManagers()
    {
        Player.LoadFirstScene();
        Player.Run(10, 0);

        Assert.Equal("Tips", LanguageManager.Instance.GetLanguageValue(PanelEnum.CommonTips, "10"));
        Assert.True(GameManager.hasInstance);
        Assert.NotNull(ZenretecCreate.main.GetComponent<ThreadManager>());
        Assert.Equal(FenreLin.AppLanguage.en, VersionManager.Instance.appLanguage);
    }
}
