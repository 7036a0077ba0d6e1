/*
 * Decoder contracts for reading MessagePack values from a byte array: each Read takes the buffer
 * and a start offset, returns one decoded value and gives back readSize, the bytes it used, so the
 * next read can start at offset plus readSize.
 */
using System;

namespace MessagePack.Decoders
{
    /// <summary>
    /// Reads an array header and returns the element count as a uint.
    /// </summary>
    internal interface IArrayHeaderDecoder
    {
        uint Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Takes no buffer or offset, so its result cannot come from the bytes.
    /// </summary>
    internal interface IBooleanDecoder
    {
        bool Read();
    }

    internal interface IByteDecoder
    {
        byte Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IBytesDecoder
    {
        byte[] Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IBytesSegmentDecoder
    {
        ArraySegment<byte> Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IDateTimeDecoder
    {
        DateTime Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IDoubleDecoder
    {
        double Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IExtDecoder
    {
        ExtensionResult Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IExtHeaderDecoder
    {
        ExtensionHeader Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IInt16Decoder
    {
        short Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IInt32Decoder
    {
        int Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IInt64Decoder
    {
        long Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Like the array header, returns the entry count as a uint.
    /// </summary>
    internal interface IMapHeaderDecoder
    {
        uint Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Unlike the others, returns an int and has no readSize out parameter.
    /// </summary>
    internal interface IReadNextDecoder
    {
        int Read(byte[] bytes, int offset);
    }

    internal interface ISByteDecoder
    {
        sbyte Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface ISingleDecoder
    {
        float Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IStringDecoder
    {
        string Read(byte[] bytes, int offset, out int readSize);
    }

    /// <summary>
    /// Returns the string bytes as a segment of the buffer rather than a new string.
    /// </summary>
    internal interface IStringSegmentDecoder
    {
        ArraySegment<byte> Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IUInt16Decoder
    {
        ushort Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IUInt32Decoder
    {
        uint Read(byte[] bytes, int offset, out int readSize);
    }

    internal interface IUInt64Decoder
    {
        ulong Read(byte[] bytes, int offset, out int readSize);
    }
}
