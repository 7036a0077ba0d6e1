using System;

/// <summary>
/// A CTF UDP packet: [int head, the length of what follows][byte state][byte game][int user]
/// [ushort counter][body]. The sender keeps its send time and resend count.
/// </summary>
public class DataPackage
{
    public DataPackageState state;
    public byte gameId;
    public int userId;
    public ushort counter;
    public short protocolCode;
    public DynamicDataStream body = new DynamicDataStream();
    public float sendTime;
    public int resendCount;

    public DataPackage()
    {
    }

    public DataPackage(short protocolCode)
    {
        this.protocolCode = protocolCode;
    }

    /// <summary>The head: the bytes after the length.</summary>
    public int Length
    {
        get { return 8 + body.Length; }
    }

    public byte[] getBytes
    {
        get
        {
            byte[] packet = new byte[4 + Length];
            BitConverter.GetBytes(Length).CopyTo(packet, 0);
            packet[4] = (byte)state;
            packet[5] = gameId;
            BitConverter.GetBytes(userId).CopyTo(packet, 6);
            BitConverter.GetBytes(counter).CopyTo(packet, 10);
            body.Getbuffer().CopyTo(packet, 12);
            return packet;
        }
    }

    /// <summary>The packet in the bytes, or null when they hold none.</summary>
    public static DataPackage Parse(byte[] bytes)
    {
        if (bytes.Length < 12 || BitConverter.ToInt32(bytes, 0) != bytes.Length - 4)
        {
            return null;
        }
        DataPackage package = new DataPackage();
        package.state = (DataPackageState)bytes[4];
        package.gameId = bytes[5];
        package.userId = BitConverter.ToInt32(bytes, 6);
        package.counter = BitConverter.ToUInt16(bytes, 10);
        byte[] body = new byte[bytes.Length - 12];
        Array.Copy(bytes, 12, body, 0, body.Length);
        package.body.Data = body;
        return package;
    }
}
