/*
 * Holds chat data: Message is an in-memory chat entry with layout fields, and the other classes
 * are MessagePack payloads keyed by field name that request private or group history and carry
 * received messages. Message has no MessagePack attribute. UOHMessage mirrors
 * ReceivePrivateMessage's fields without deriving from Cmd, so it serves as the element type of
 * UnreadOrHistoryMessage's list.
 */
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using System;
using UnityEngine.UI.Extensions;

public class Message
{
    public int sender;
    public int receiver;
    public int textType;
    public double time;
    public string text;

    public byte sendState;
    // localId和serverId的作用：
    // 當發送接收方的消息的時候，由於網絡延時的原因，圖片消息可能會比文本消息晚到接收方，導致短暫顯示的時候會出現消息A比消息B先到的效果，
    // 而用戶發送的時候的順序可能是B消息比A消息先發，
    // 此時需要使用消息的Id來依照順序進行排序，從而明確真正的先後順序
    // localId是在本地生成的Id，serverId是從服務器取得到的Id
    // localId作為用戶進行本次操作的唯一標誌
    public string serverId;
    public string localId;

    //對齊參數
    public float Height;
    public float posX;
    public float posY;

    public Message()
    {
          
    }

    /// <summary>
    /// Stores the enum text type as its int value. When no localId is passed, one is derived by
    /// hashing the sender's digits followed by the time's ToString text; for example, sender 5 at
    /// time 1.5 hashes "51.5". The time text follows the current culture's number format.
    /// </summary>
    public Message(int _sender, int _receiver, MsgTextType _textType, double _time, string _text, byte _sendState, string _serverId,string _localId = "")
    {
        sender = _sender;
        receiver = _receiver;
        textType = (int)_textType;
        time = _time;
        text = _text;
        sendState = _sendState;
        serverId = _serverId;
        // Only the empty string triggers hashing; a null argument is stored as a null localId.
        if (_localId == "")
        { 
            localId = ResourcesEncryption.GetMD5HashFromString(sender.ToString()+_time.ToString());
        }
        else 
        {
            localId = _localId;
        }
        posX = 0;
        posY = 0;
        isShowTime = false;
    }

    public MsgTextType getTextType()
    {
        // The cast does not check range, so an int with no matching enum member comes back as that
        // raw value.
        return (MsgTextType)textType;
    }

    public string Timestamp()
    {
        // Builds "HH:mm" by padding hour and minute below 10 with a leading zero, so 9:05 becomes
        // "09:05". Seconds are dropped.
        DateTime _date = TimeTool.UnixTimeStampToDateTime(time);
        String _timestamp = (_date.Hour < 10 ? "0" + _date.Hour : _date.Hour.ToString()) + ":" +
            (_date.Minute < 10 ? "0" + _date.Minute : _date.Minute.ToString());
        return _timestamp;
    }

    public bool isShowTime;
}











[MessagePackObject(true)]
public class GetPrivateHistoryMessage : Cmd
{
    public int number;
    public double before_time;
    // target id
    public int friend_id;

    public GetPrivateHistoryMessage()
    {
        this.cmd = "PrivateMessage.getHistory1";
    }
}

[MessagePackObject(true)]
public class GetGroupHistoryMessage : Cmd
{
    public int number;
    public double before_time;
    // target id
    public int group_id;

    public GetGroupHistoryMessage()
    {
        this.cmd = "GroupMessage.getHistory";
    }
}

[MessagePackObject(true)]
public class ReceivePrivateMessage : Cmd
{
    //消息的ID
    public string id;
    public int sender;
    public int target;
    public int type;
    public string message;
    public string client_id;
    public double time;
}

[MessagePackObject(true)]
public class UOHMessage
{
    //消息的ID
    public string id;
    public int sender;
    public int target;
    public int type;
    public string message;
    public string client_id;
    public double time;
}

/// <summary>
/// list has no initializer, so it stays null unless a value is assigned or deserialized into it.
/// </summary>
[MessagePackObject(true)]
public class UnreadOrHistoryMessage : Cmd
{
    ~UnreadOrHistoryMessage()
    {
        if (list!=null)
        {
            list = null;
        }
    }
    // General message attribute
    // general attribute
    public List<UOHMessage> list;
}
