/*
 * Checks how a voice recording is saved and read back, and how the upload description converts to
 * and from a string, with UserManager.current set to user 12. The explicit Dispose clears that
 * user before the Scene's cleanup.
 */
using Xunit;

/// <summary>Voice messages: the upload's description and the recording kept under the user's folder.</summary>
public class VoiceTests : Scene, System.IDisposable
{
    void System.IDisposable.Dispose()
    {
        UserManager.current = null;
        Dispose();
    }

    [Fact]
    public void AVoiceMessagesTimeAndLengthRead()
    {
        UserManager.current = new USER { ID = 12 };
        var message = new Message { sender = 12, receiver = 34, time = 1700000000.25 };
        string saved = null;
        // The callback receives the recording's id, "c1".
        Assert.True(VoiceResources.SaveVoice(new byte[] { 1, 2, 3 }, new VoiceAttribute(12, 34, "c1", true, message, 40), id => saved = id));
        Assert.Equal("c1", saved);

        // The description survives a round trip through its string form.
        UploadVoiceData upload = UploadVoiceData.DecodeFromString(new UploadVoiceData(12, 34, "c1", 40, true).ToString());
        Assert.Equal(40, upload.length);
        Assert.True(upload.isGroupChat);
        Assert.Equal(new byte[] { 1, 2, 3 }, VoiceResources.ReadVoiceInLocal(upload, message));
        // A message with another time reads nothing back.
        Assert.Null(VoiceResources.ReadVoiceInLocal(upload, new Message { time = 1 }));
    }

    [Fact]
    public void AnUploadWithAMissingOrBadFieldIsRejected()
    {
        // An empty id or a non-numeric length makes decoding return null, and a fifth field of 2
        // leaves isGroupChat false.
        Assert.Null(UploadVoiceData.DecodeFromString("12^34^^40"));
        Assert.Null(UploadVoiceData.DecodeFromString("12^34^c1^forty"));
        Assert.False(UploadVoiceData.DecodeFromString("12^34^c1^40^2").isGroupChat);
    }
}
