/*
 * Converts integers between host order and the big-endian byte order that MessagePack uses. The
 * _msgpack_be methods reverse the bytes of a 16-, 32- or 64-bit value. The load methods build a
 * big-endian value directly from a byte array at an offset. The store methods reverse a value and
 * then write it with BitConverter.GetBytes. That gives big-endian output only on a little-endian
 * host, because BitConverter writes in machine order.
 */
using System;

namespace RennoNix
{
    internal class SysDef
    {
        /// <summary>
        /// Swaps the two bytes, so 0x1234 becomes 0x3412. The + cannot carry, because x &lt;&lt; 8
        /// has an empty low byte and x &gt;&gt; 8 fits inside it. The ushort cast drops the bits
        /// shifted out at the top.
        /// </summary>
        public static ushort _msgpack_be16(ushort x)
        {
            return (ushort)((x << 8) + (x >> 8));
        }

        /// <summary>
        /// Gives the same result as the + form above.
        /// </summary>
        public static ushort _msgpack_be16arry(ushort x)
        {
            return (ushort)((x << 8) | (x >> 8));
        }

        /// <summary>
        /// Masks each shifted copy down to one byte lane, so 0x11223344 becomes 0x44332211.
        /// </summary>
        public static UInt32 _msgpack_be32(UInt32 x)
        {
            return (UInt32)(((x << 24) & 0xFF000000) | ((x << 8) & 0xFF0000) |
            ((x >> 8) & 0xFF00) | ((x >> 24) & 0xFF));
        }

        public static UInt64 _msgpack_be64(UInt64 x)
        {
            return (UInt64)(((x << 56) & 0xFF00000000000000) | ((x << 40) & 0xFF000000000000) | ((x << 24) & 0xFF0000000000) |
            ((x << 8) & 0xFF00000000) | ((x >> 8) & 0xFF000000) | ((x >> 24) & 0xFF0000) |
            ((x >> 40) & 0xFF00) | ((x >> 56) & 0xFF));
        }

        /// <summary>
        /// Casts to UInt16 before shifting so the right shift brings in zeros rather than sign
        /// bits. For example, -2 (0xFFFE) becomes 0xFEFF, which is then reinterpreted as Int16.
        /// </summary>
        public static Int16 _msgpack_be16(Int16 x)
        {
            return (Int16)(((UInt16)(x) << 8) | ((UInt16)(x) >> 8));

        }

        /// <summary>
        /// The UInt32 casts make the right shifts logical, so a negative x does not spread its sign
        /// into the lower lanes. The top lane needs no mask because x &lt;&lt; 24 leaves everything
        /// below it zero.
        /// </summary>
        public static Int32 _msgpack_be32(Int32 x)
        {
            return (Int32)((x << 24) | ((x << 8) & 0xFF0000) |
                 ((UInt32)(x) >> 8 & 0xFF00) | ((UInt32)(x) >> 24));
        }

        public static Int64 _msgpack_be64(Int64 x)
        {
            return (Int64)((x << 56) | ((x << 40) & 0xFF000000000000) |
                 ((x << 24) & 0xFF0000000000) | ((x << 8) & 0xFF00000000) |
                 (Int64)((UInt64)(x) >> 8 & 0xFF000000) | (Int64)((UInt64)(x) >> 24 & 0xFF0000) | (Int64)((UInt64)(x) >> 40 & 0xFF00) | (Int64)((UInt64)(x) >> 56));
        }

        //读取固定字节内容
        public static ushort _msgpack_load16(byte[] bs, int start)
        {
            // Reads two bytes, high byte first, so 0x12 0x34 gives 0x1234. start + 1 must lie
            // inside bs.
            return (ushort)(bs[start] << 8 | bs[start + 1]);
        }

        public static uint _msgpack_load32(byte[] bs, int start)
        {
            // Reads four bytes, high byte first, so 0x00 0x00 0x01 0x00 gives 256.
            return (uint)(((bs[start] << 24)) | ((bs[start + 1] << 16)) | ((bs[start + 2] << 8)) | ((bs[start + 3])));
        }

        public static UInt64 _msgpack_load64(byte[] bs, int start)
        {
            // Each byte is widened to UInt64 before shifting, because an int shift count is taken
            // modulo 32 and would misplace the upper bytes.
            return (UInt64)(((UInt64)bs[start] << 56) | ((UInt64)bs[start + 1] << 48) | ((UInt64)bs[start + 2] << 40) | ((UInt64)bs[start + 3] << 32) | ((UInt64)bs[start + 4] << 24) | ((UInt64)bs[start + 5] << 16) | ((UInt64)bs[start + 6] << 8) | ((UInt64)bs[start + 7]));
        }

        public static void _msgpack_store16(byte[] to, uint start, Int16 num)
        {
            // On a little-endian host the reversed value comes out of GetBytes in big-endian
            // order, so 0x1234 is stored as 0x12 then 0x34. CopyTo throws if fewer than two bytes
            // remain after start.
            byte[] temp = BitConverter.GetBytes(_msgpack_be16(num));
            temp.CopyTo(to, start);
        }

        public static void _msgpack_store32(byte[] to, uint start, Int32 num)
        {
            byte[] temp = BitConverter.GetBytes(_msgpack_be32(num));
            temp.CopyTo(to, start);
        }

        public static void _msgpack_store64(byte[] to, uint start, Int64 num)
        {
            byte[] temp = BitConverter.GetBytes(_msgpack_be64(num));
            temp.CopyTo(to, start);
        }

        /// <summary>
        /// The unsigned stores write the same bytes as the signed ones for the same bit pattern;
        /// only the overload chosen differs.
        /// </summary>
        public static void _msgpack_store16(byte[] to, uint start, UInt16 num)
        {
            byte[] temp = BitConverter.GetBytes(_msgpack_be16(num));
            temp.CopyTo(to, start);
        }

        public static void _msgpack_store32(byte[] to, uint start, UInt32 num)
        {
            byte[] temp = BitConverter.GetBytes(_msgpack_be32(num));
            temp.CopyTo(to, start);
        }

        public static void _msgpack_store64(byte[] to, uint start, UInt64 num)
        {
            byte[] temp = BitConverter.GetBytes(_msgpack_be64(num));
            temp.CopyTo(to, start);
        }

    }
}
