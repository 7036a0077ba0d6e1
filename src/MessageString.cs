using System;
using SocktProtocol.Chat3D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The text bubble of a history row: the text, and the bubble's height handed back.</summary>
public class MessageString : MonoBehaviour
{
    public Text text;

    public void Init(HorizontalDirection direction, MessageSenderType senderType, string message, Action<float> onHeight)
    {
        text.text = message;
        if (onHeight != null)
        {
            onHeight(GetComponent<RectTransform>().sizeDelta.y);
        }
    }
}
