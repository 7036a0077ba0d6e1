using FenreLin;
using UnityEngine;
using Xunit;

public class LocalDataTests : Scene
{
    [Fact]
    public void ValueSurvivesAReloadAndIsDeleted()
    {
        LocalData.Save("language", AppLanguage.cn);
        LocalData.SaveInt("count", 7);

        Application.persistentDataPath = persistent;

        Assert.Equal(AppLanguage.cn, LocalData.Read("language", AppLanguage.no));
        Assert.Equal(7, LocalData.ReadInt("count"));
        Assert.True(LocalData.DeleteData("language"));
        Assert.False(LocalData.DeleteData("language"));
        Assert.Equal(AppLanguage.no, LocalData.Read("language", AppLanguage.no));
    }

    [Fact]
    public void KeysAreStoredEncrypted()
    {
        LocalData.SaveString("user", "secret");

        Assert.False(PlayerPrefs.HasKey("user"));
        Assert.Equal("", ResourcesEncryption.AES_Decrypt("not base64"));
        Assert.Equal("fallback", LocalData.ReadString("missing", "fallback"));
    }
}
