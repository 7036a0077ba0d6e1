using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The voice bubble of a history row: the length of the message ("length^url") and a button that
/// plays it (ChatManager.GetVoice); its state badge shows whether the voice is here.
/// </summary>
public class MessageVoice : MonoBehaviour
{
    public Text txtLength;
    public Button btnPlay;
    public MessageState state;
    public string clientId;

    public void Init(HorizontalDirection direction, string message, string client_id)
    {
        clientId = client_id;
        string[] parts = message.Split('^');
        txtLength.text = parts[0] + "\"";
        if (state != null)
        {
            state.Init(direction, () => ChatManager.Instance.GetVoice(clientId));
            state.Refresh(ChatManager.Instance.CheckAudio(clientId) ? MessageVoiceState.Ok : MessageVoiceState.Dowdload);
        }
        btnPlay.onClick.RemoveAllListeners();
        btnPlay.onClick.AddListener(() => ChatManager.Instance.GetVoice(clientId));
    }
}
