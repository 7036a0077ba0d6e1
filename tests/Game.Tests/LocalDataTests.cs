/*
 * Checks that LocalData values outlive a reset of the persistent path, that a delete reports
 * whether the key existed, and that PlayerPrefs holds only AES-encrypted keys and values.
 */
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
        // A second delete of the same key returns false.
        Assert.False(LocalData.DeleteData("language"));
        Assert.Equal(AppLanguage.no, LocalData.Read("language", AppLanguage.no));
    }

    [Fact]
    public void KeysAreStoredEncrypted()
    {
        LocalData.SaveString("user", "secret");

        string stored = PlayerPrefs.GetString(ResourcesEncryption.AES_Encrypt("user"), "");
        Assert.False(PlayerPrefs.HasKey("user"));
        Assert.NotEqual("secret", stored);
        Assert.Equal("secret", ResourcesEncryption.AES_Decrypt(stored));
    }
}
