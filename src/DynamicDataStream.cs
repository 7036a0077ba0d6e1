using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The bytes of a UDP packet's body: values are written at the end and read from the front
/// (little-endian; a string or a blob is its ushort length, then its bytes). Length is what is left
/// to read.
/// </summary>
public class DynamicDataStream
{
    private List<byte> bytes = new List<byte>();
    private int position;

    public byte[] Data
    {
        set
        {
            bytes = new List<byte>(value ?? new byte[0]);
            position = 0;
        }
    }

    public int Length
    {
        get { return bytes.Count - position; }
    }

    public byte[] Getbuffer()
    {
        return bytes.GetRange(position, Length).ToArray();
    }

    public void WriteUint8(byte value)
    {
        bytes.Add(value);
    }

    public void WriteInt(int value)
    {
        bytes.AddRange(BitConverter.GetBytes(value));
    }

    public void WriteFloat(float value)
    {
        bytes.AddRange(BitConverter.GetBytes(value));
    }

    public void WriteBlob(byte[] value)
    {
        bytes.AddRange(BitConverter.GetBytes((ushort)value.Length));
        bytes.AddRange(value);
    }

    public void WriteString(string value)
    {
        WriteBlob(Encoding.UTF8.GetBytes(value ?? ""));
    }

    public byte ReadUint8()
    {
        return Read(1)[0];
    }

    public int ReadInt()
    {
        return BitConverter.ToInt32(Read(4), 0);
    }

    public float ReadFloat()
    {
        return BitConverter.ToSingle(Read(4), 0);
    }

    public byte[] ReadBlob()
    {
        return Read(BitConverter.ToUInt16(Read(2), 0));
    }

    public string ReadString()
    {
        return Encoding.UTF8.GetString(ReadBlob());
    }

    private byte[] Read(int count)
    {
        if (count > Length)
        {
            throw new IndexOutOfRangeException("read past the end of the data");
        }
        byte[] result = bytes.GetRange(position, count).ToArray();
        position += count;
        return result;
    }
}
