// The stand-in for the game's servers (the web API, the resource download server, the game socket),
// for local runs and tests. This part: the game socket's WebSocket form (RFC 6455, binary messages),
// for the client's TcpClientV2.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>Reads the payload bytes of the client's messages; each Write sends one binary message.</summary>
public class WebSocketStream : Stream
{
    private readonly Stream inner;
    private readonly byte[] mask = new byte[4];
    private long remaining;
    private long position;

    private WebSocketStream(Stream inner)
    {
        this.inner = inner;
    }

    /// <summary>Reads the client's handshake and answers it.</summary>
    public static WebSocketStream Accept(Stream stream)
    {
        string key = null;
        // Only the Sec-WebSocket-Key header is used; the request line, Upgrade, Connection and
        // Sec-WebSocket-Version headers go unchecked, whereas RFC 6455 has a server check them.
        for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
        {
            if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
            {
                key = line.Substring(18).Trim();
            }
        }
        string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
        stream.Write(reply, 0, reply.Length);
        return new WebSocketStream(stream);
    }

    private static string ReadLine(Stream stream)
    {
        StringBuilder line = new StringBuilder();
        for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
        {
            if (b != '\r')
            {
                line.Append((char)b);
            }
        }
        return line.ToString();
    }

    private byte[] ReadExactly(int count)
    {
        byte[] data = new byte[count];
        for (int read = 0, n; read < count; read += n)
        {
            n = inner.Read(data, read, count - read);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
        }
        return data;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        while (remaining == 0)
        {
            byte[] head = ReadExactly(2);
            int opcode = head[0] & 0x0F;
            long length = head[1] & 0x7F;
            if (length == 126)
            {
                byte[] ext = ReadExactly(2);
                length = ext[0] << 8 | ext[1];
            }
            else if (length == 127)
            {
                byte[] ext = ReadExactly(8);
                length = 0;
                foreach (byte b in ext)
                {
                    length = length << 8 | b;
                }
            }
            if ((head[1] & 0x80) != 0)
            {
                Array.Copy(ReadExactly(4), mask, 4);
            }
            else
            {
                Array.Clear(mask, 0, 4);
            }
            // A Close frame ends reading with 0, and no Close frame is sent back, whereas RFC 6455
            // has the receiver answer with its own Close.
            if (opcode == 8)
            {
                return 0;
            }
            // Ping and Pong payloads are read and dropped, and no Pong goes back, whereas RFC 6455
            // has a Ping answered with a Pong.
            if (opcode == 9 || opcode == 10)
            {
                ReadExactly((int)length);
                continue;
            }
            remaining = length;
            position = 0;
        }
        int n = inner.Read(buffer, offset, (int)Math.Min(count, remaining));
        if (n <= 0)
        {
            return 0;
        }
        for (int i = 0; i < n; i++)
        {
            buffer[offset + i] ^= mask[(position + i) % 4];
        }
        position += n;
        remaining -= n;
        return n;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        MemoryStream frame = new MemoryStream();
        frame.WriteByte(0x82);
        if (count < 126)
        {
            frame.WriteByte((byte)count);
        }
        else if (count <= ushort.MaxValue)
        {
            frame.WriteByte(126);
            frame.WriteByte((byte)(count >> 8));
            frame.WriteByte((byte)count);
        }
        else
        {
            frame.WriteByte(127);
            for (int shift = 56; shift >= 0; shift -= 8)
            {
                frame.WriteByte((byte)((long)count >> shift));
            }
        }
        frame.Write(buffer, offset, count);
        inner.Write(frame.GetBuffer(), 0, (int)frame.Length);
    }

    public override bool CanRead { get { return true; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return true; } }
    public override long Length { get { throw new NotSupportedException(); } }
    public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
    public override void Flush() { inner.Flush(); }
    public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
    public override void SetLength(long value) { throw new NotSupportedException(); }
}
