using System;
using System.Text;
using MessagePack;
using Newtonsoft.Json;

/// <summary>
/// One game-socket message: its bytes (JSON, or MessagePack in SocketManager's MessagePack mode),
/// its Cmd header, and the object a handler reads from it.
/// </summary>
public class MsgObject
{
    public byte[] Data { get; private set; }
    public Cmd Cmd { get; private set; }
    public bool isSend { get; private set; }
    public object obj;

    public MsgObject(byte[] data, bool isSend)
    {
        Data = data;
        this.isSend = isSend;
        try
        {
            Cmd = Deserialize<Cmd>(data);
        }
        catch (Exception)
        {
            Cmd = null;
        }
        if (Cmd == null)
        {
            Cmd = new Cmd((string)null);
        }
    }

    private static bool IsMessagePack
    {
        get
        {
            SocketManager manager = SocketManager.HasInstance;
            return manager != null && manager.MsgType == SerialType.MessagePack;
        }
    }

    public static byte[] WriteObject<T>(T value)
    {
        if (IsMessagePack)
        {
            return MessagePackSerializer.Serialize(value);
        }
        return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
    }

    private static T Deserialize<T>(byte[] data)
    {
        if (IsMessagePack)
        {
            return MessagePackSerializer.Deserialize<T>(data);
        }
        return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
    }

    public string GetCmd()
    {
        return Cmd.cmd;
    }

    /// <summary>The message as T; with useCache the object read once (on the receive thread) is reused.</summary>
    public T ReadObject<T>(bool useCache = false)
    {
        if (useCache && obj is T)
        {
            return (T)obj;
        }
        T value = Deserialize<T>(Data);
        if (useCache)
        {
            obj = value;
        }
        return value;
    }

    public override string ToString()
    {
        return IsMessagePack ? MessagePackSerializer.ToJson(Data) : Encoding.UTF8.GetString(Data);
    }
}
