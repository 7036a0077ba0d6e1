/*
 * Serializes values into a growable byte buffer using MessagePack type headers. Each
 * msgpack_pack_real_* method builds the encoded bytes for one value, or for a container or string
 * header, in a small local array. It hands that array to msgpack_pack_append_buffer, which writes
 * it at offset len of x and replaces x with a larger array when it would not fit. The methods
 * cannot advance len, since it is passed by value; they return the byte count written, so the
 * caller adds each return value to its running length and keeps using the x handed back by ref.
 * Integer methods pick the header from the value's range, with single payload bytes coming from
 * the TAKE8 helpers and wider payloads from SysDef store helpers.
 */
using System;
using System.Text;

namespace RennoNix {
    // packstream
    class PackBytes {
        /// <summary>
        /// Widens to short, then takes element 0 of BitConverter's bytes, which follow the
        /// platform's byte order; on a little-endian host that is the low byte, so -5 (0xFFFB)
        /// yields 0xFB, the two's-complement byte used for a negative fixnum or an int8 payload.
        /// </summary>
        public static byte TAKE8_8(sbyte d)
        {
            var b = BitConverter.GetBytes((short)d);
            return b[0];

        }
        /// <summary>
        /// Same first-byte extraction for 16-bit input; callers only reach it after range checks,
        /// so the value fits one byte, e.g. 200 gives 0xC8 on a little-endian host.
        /// </summary>
        public static byte TAKE8_16(short d)
        {
            var b = BitConverter.GetBytes(d);
            return b[0];
        }
        public static byte TAKE8_32(Int32 d)
        {
            var b = BitConverter.GetBytes(d);
            return b[0];

        }
        public static byte TAKE8_64(Int64 d)
        {
            var b = BitConverter.GetBytes(d);
            return (byte)b[0];
        }
        /// <summary>
        /// Byte overload; msgpack_pack_real_null also lands here with the constant 0xc0, because
        /// that literal converts implicitly to byte but not to sbyte.
        /// </summary>
        public static byte TAKE8_8(byte d)
        {
            var b = BitConverter.GetBytes((short)d);
            return b[0];

        }
        public static byte TAKE8_16(UInt16 d)
        {
            var b = BitConverter.GetBytes(d);
            return b[0];
        }
        public static byte TAKE8_32(UInt32 d)
        {
            var b = BitConverter.GetBytes(d);
            return b[0];

        }
        public static byte TAKE8_64(UInt64 d)
        {
            var b = BitConverter.GetBytes(d);
            return b[0];
        }

        /// <summary>
        /// Writes bs into x at offset len, growing x first when needed; the ref lets the caller see
        /// the replacement array, so any copy of the old reference taken before the call no longer
        /// refers to the buffer in use.
        /// </summary>
        public static void msgpack_pack_append_buffer(ref byte []x, UInt32  len, byte []bs,UInt32 len2)
        {
            // Growth case, e.g. x.Length 10, len 8, len2 5: 13 > 10, so a new array of Max(1034,
            // 13) = 1034 bytes is made and the old contents are copied to its start.
            if(len + len2 > x.Length)
            {
                // The long arithmetic keeps the size comparison from wrapping; growing by at least
                // 1024 avoids reallocating on every small append.
                byte[] newx = new byte[Math.Max(x.Length + 1024L, (long)len + len2)];
                x.CopyTo(newx, 0);
                x = newx;
            }
            // Copies the whole of bs starting at len; every header packer passes len2 equal to
            // bs.Length, so the checked room matches what is written.
            bs.CopyTo(x, len);
        }
        /// <summary>
        /// Writes the single MessagePack nil byte 0xc0 and reports 1 byte so the caller can advance
        /// its length.
        /// </summary>
        public static UInt32 msgpack_pack_real_nil(ref byte[] x, UInt32 len)
        {
            byte[] bs = { 0xc0 };

            msgpack_pack_append_buffer(ref x, len, bs, 1);

            return 1;
        }
        /// <summary>
        /// MessagePack true is the single byte 0xc3.
        /// </summary>
        public static UInt32 msgpack_pack_real_true(ref byte[] x, UInt32 len)
        {
            byte[] bs = { 0xc3 };
            msgpack_pack_append_buffer(ref x, len, bs, 1);

            return 1;
        }
        /// <summary>
        /// MessagePack false is the single byte 0xc2.
        /// </summary>
        public static UInt32 msgpack_pack_real_false(ref byte[] x, UInt32 len)
        {
            byte[] bs = { 0xc2 };
            msgpack_pack_append_buffer(ref x, len, bs, 1);

            return 1;
        }
        /// <summary>
        /// Values 0..127 become one positive-fixnum byte; 128..255 need the 0xcc uint8 prefix, e.g.
        /// 200 is written as CC C8 and the method returns 2.
        /// </summary>
        public static UInt32 msgpack_pack_real_uint8(ref byte[] x, UInt32 len, byte d)
        {
            if (d < (1 << 7))
            {
                byte[] bs = { TAKE8_8(d) };
                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;
            }
            else
            {
                byte[] bs = { 0xcc, TAKE8_8(d) };

                msgpack_pack_append_buffer(ref x, len, bs, 2);


                return 2;
            }
        }

        /// <summary>
        /// Emits the same 0xc0 byte as msgpack_pack_real_nil, via TAKE8_8 instead of a literal
        /// array element.
        /// </summary>
        public static UInt32 msgpack_pack_real_null(ref byte[] x, UInt32 len)
        {
            byte[] bs = { TAKE8_8(0xc0) };
            msgpack_pack_append_buffer(ref x, len, bs, 1);

            return 1;
        }

        /// <summary>
        /// Three size classes: below 128 a fixnum byte, below 256 the 0xcc form, otherwise 0xcd
        /// followed by the two bytes SysDef._msgpack_store16 writes at offset 1.
        /// </summary>
        public static UInt32 msgpack_pack_real_uint16(ref byte[] x, UInt32 len, UInt16 d)
        {
            if (d < (1 << 7))
            {

                byte[] bs = { TAKE8_16(d) };

                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;
            }
            else if (d < (1 << 8))
            {
                byte[] bs = { 0xcc, TAKE8_16(d) };

                msgpack_pack_append_buffer(ref x, len, bs, 2);


                return 2;
            }
            byte[] bst = new byte[1 + 2];

            bst[0] = 0xcd ;


            SysDef._msgpack_store16(bst, 1, d);

            msgpack_pack_append_buffer(ref x, len, bst, 3);

            return 3;
        }
        /// <summary>
        /// Picks the smallest unsigned form for the value, e.g. 70000 fails the 256 and 65536 tests
        /// and becomes 0xce plus four payload bytes, returning 5.
        /// </summary>
        public static UInt32 msgpack_pack_real_uint32(ref byte[] x, UInt32 len, UInt32 d)
        {
            if (d < (1 << 8))
            {
                if (d < (1 << 7))
                {
                    /* fixnum */
                    byte[] bs = { TAKE8_32(d) };

                    msgpack_pack_append_buffer(ref x, len, bs, 1);

                    return 1;
                }
                else
                {
                    /* unsigned 8 */
                    byte[] bs = { 0xcc, TAKE8_32(d) };

                    msgpack_pack_append_buffer(ref x, len, bs, 2);


                    return 2;
                }
            }
            else
            {
                if (d < (1 << 16))
                {
                    /* unsigned 16 */
                    byte[] bs = new byte[1 + 2];

                    bs[0] =0xcd;
                    // The cast is lossless here because the branch already proved d < 65536.
                    SysDef._msgpack_store16(bs, 1, (ushort)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 3);

                    return 3;
                }
                else
                {
                    /* unsigned 32 */
                    byte[] bs = new byte[1 + 4];
                    bs[0] = 0xce ;

                    SysDef._msgpack_store32(bs, 1, d);

                    msgpack_pack_append_buffer(ref x, len, bs, 5);


                    return 5;
                }
            }

        }
        /// <summary>
        /// Extends the uint32 ladder with a 64-bit step, so values at or above 2^32 take the 9-byte
        /// 0xcf form.
        /// </summary>
        public static UInt32 msgpack_pack_real_uint64(ref byte[] x, UInt32 len, UInt64 d)
        {
            if (d < (1ul << 8))
            {
                if (d < (1ul << 7))
                {
                    /* fixnum */
                    byte[] bs = { TAKE8_64(d) };

                    msgpack_pack_append_buffer(ref x, len, bs, 1);

                    return 1;
                }
                else
                {
                    /* unsigned 8 */
                    byte[] bs = { 0xcc, TAKE8_64(d) };

                    msgpack_pack_append_buffer(ref x, len, bs, 2);

                    return 2;
                }
            }
            else
            {
                if (d < (1ul << 16))
                {
                    /* unsigned 16 */
                    byte[] bs = new byte[3];
                    bs[0] = 0xcd;
                    SysDef._msgpack_store16(bs, 1, (ushort)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 3);

                    return 3;

                }
                else if (d < (1ul << 32))
                {

                    /* unsigned 32 */
                    byte[] bs = new byte[5];
                    bs[0] =  0xce;
                    // Value is below 2^32 in this branch, so narrowing to uint keeps it intact.
                    SysDef._msgpack_store32(bs, 1, (uint)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 5);

                    return 5;

                }
                else
                {

                    /* unsigned 64 */
                    byte[] bs = new byte[9];
                    bs[0] =  0xcf;
                    SysDef._msgpack_store64(bs, 1, d);
                    msgpack_pack_append_buffer(ref x, len, bs, 9);

                    return 9;

                }
            }

        }
        /// <summary>
        /// Only values below -32 need the 0xd0 int8 prefix; -32..127 fit a single fixnum byte, e.g.
        /// -100 becomes D0 9C and -5 becomes FB.
        /// </summary>
        public static UInt32 msgpack_pack_real_int8(ref byte[] x, UInt32 len, SByte d)
        {

            if (d < -(1 << 5))
            {
                /* signed 8 */

                byte[] bs = { 0xd0, TAKE8_8(d) };

                msgpack_pack_append_buffer(ref x, len, bs, 2);

                return 2;
            }
            else
            {

                /* fixnum */

                byte[] bs = { TAKE8_8(d) };
                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;

            }
        }
        /// <summary>
        /// Negative values below -32 use signed forms (0xd0 down to -128, else 0xd1); -32..127 is
        /// one fixnum byte; larger positives switch to the unsigned forms 0xcc and 0xcd, which
        /// decode to the same number.
        /// </summary>
        public static UInt32 msgpack_pack_real_int16(ref byte[] x, UInt32 len, Int16 d)
        {
            if (d < -(1 << 5))
            {
                if (d < -(1 << 7))
                {
                    /* signed 16 */
                    byte[] bs = new byte[3];
                    bs[0] = 0xd1 ;
                    SysDef._msgpack_store16(bs, 1, d);
                    msgpack_pack_append_buffer(ref x, len, bs, 3);

                    return 3;
                }
                else
                {
                    /* signed 8 */
                    byte[] bs = { 0xd0, TAKE8_16(d) };
                    msgpack_pack_append_buffer(ref x, len, bs, 2);

                    return 2;
                }
            }
            else if (d < (1 << 7))
            {
                /* fixnum */
                byte[] bs = { TAKE8_16(d) };
                // Reached for -32..127, where the low byte alone is a valid positive or negative
                // fixnum.
                msgpack_pack_append_buffer(ref x, len, bs, 1);
                return 1;
            }
            else
            {
                if (d < (1 << 8))
                {
                    /* unsigned 8 */
                    byte[] bs = { 0xcc, TAKE8_16(d) };
                    msgpack_pack_append_buffer(ref x, len, bs, 2);
                    return 2;
                }
                else
                {
                    /* unsigned 16 */
                    byte[] bs = new byte[3];
                    bs[0] = 0xcd ;
                    // d is at least 256 here and at most 32767, so reinterpreting it as ushort
                    // keeps the value.
                    SysDef._msgpack_store16(bs, 1, (ushort)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 3);
                    return 3;
                }
            }

        }
        /// <summary>
        /// Same shape as the int16 version with one more step each way: below -32768 uses 0xd2 with
        /// four bytes, and from 65536 upward uses 0xce, e.g. -40000 returns 5 and 300 returns 3.
        /// </summary>
        public static UInt32 msgpack_pack_real_int32(ref byte[] x,  UInt32 len, Int32 d)
        {
            if (d < -(1 << 5))
            {
                if (d < -(1 << 15))
                {
                    /* signed 32 */
                    byte[] bs = new byte[5];
                    bs[0] = 0xd2 ;

                    SysDef._msgpack_store32(bs, 1, d);

                    msgpack_pack_append_buffer(ref x, len, bs, 5);

                    return 5;
                }
                else if (d < -(1 << 7))
                {
                    /* signed 16 */
                    byte[] bs = new byte[3];
                    bs[0] = 0xd1 ;
                    // Branch range is -32768..-129, so the short cast keeps the value.
                    SysDef._msgpack_store16(bs, 1, (short)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 3);

                    return 3;

                }
                else
                {
                    /* signed 8 */
                    byte[] bs = { 0xd0, TAKE8_32(d) };
                    msgpack_pack_append_buffer(ref x, len, bs, 2);

                    return 2;
                }
            }
            else if (d < (1 << 7))
            {
                /* fixnum */
                byte[] bs = { TAKE8_32(d) };

                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;
            }
            else
            {

                if (d < (1 << 8))
                {
                    /* unsigned 8 */
                    byte[] bs = { 0xcc, TAKE8_32(d) };

                    msgpack_pack_append_buffer(ref x, len, bs, 2);


                    return 2;
                }
                else if (d < (1 << 16))
                {
                    /* unsigned 16 */
                    byte[] bs = new byte[3];
                    bs[0] = 0xcd ;
                    SysDef._msgpack_store16(bs, 1, (ushort)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 3);

                    return 3;
                }
                else
                {
                    /* unsigned 32 */
                    byte[] bs = new byte[5];
                    bs[0] =0xce;
                    // d is positive and at least 65536 here, so the uint cast is lossless.
                    SysDef._msgpack_store32(bs, 1, (uint)d);
                    msgpack_pack_append_buffer(ref x, len, bs, 5);


                    return 5;
                }
            }

        }
        /// <summary>
        /// Full signed ladder: thresholds -32, -32768 and -2^31 choose fixnum, int8, int16, int32
        /// or int64 for negatives; for positives, 128, 256, 65536 and 2^32 choose fixnum, uint8,
        /// uint16, uint32 or uint64, e.g. 5000000000 gives 0xcf and 9 bytes.
        /// </summary>
        public static UInt32 msgpack_pack_real_int64(ref byte[] x,  UInt32 len, Int64 d)
        {

            if (d < -(1L << 5))
            {
                if (d < -(1L << 15))
                {
                    // Only values below -2147483648 need the 9-byte 0xd3 form; the rest of this
                    // range fits int32.
                    if (d < -(1L << 31))
                    {
                        /* signed 64 */
                        byte[] bs = new byte[9];
                        bs[0] =  0xd3;
                        SysDef._msgpack_store64(bs, 1, d);

                        msgpack_pack_append_buffer(ref x, len, bs, 9);


                        return 9;

                    }
                    else
                    {
                        /* signed 32 */
                        byte[] bs = new byte[5];
                        bs[0] =  0xd2;
                        SysDef._msgpack_store32(bs, 1, (int)d);
                        msgpack_pack_append_buffer(ref x, len, bs, 5);

                        return 5;
                    }
                }
                else if (d < -(1L << 7))
                {
                    /* signed 16 */
                    byte[] bs = new byte[3];
                    bs[0] = 0xd1;
                    SysDef._msgpack_store16(bs, 1, (short)(d));
                    msgpack_pack_append_buffer(ref x, len, bs, 3);
                    return 3;

                }
                else
                {
                    /* signed 8 */
                    byte[] bs = {0xd0, TAKE8_64(d)};
                    msgpack_pack_append_buffer(ref x, len, bs, 2);

                    return 2;
                }
            }
            else if (d < (1L << 7))
            {
                /* fixnum */
                byte[] bs = { TAKE8_64(d) };

                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;
            }
            else
            {
                if (d < (1L << 16))
                {
                    if (d < (1L << 8))
                    {
                        /* unsigned 8 */
                        byte[] bs = { 0xcc, TAKE8_64(d) };

                        msgpack_pack_append_buffer(ref x, len, bs, 2);


                        return 2;
                    }
                    else
                    {
                        /* unsigned 16 */
                        byte[] bs = new byte[3];
                        bs[0] = 0xcd ;
                        SysDef._msgpack_store16(bs, 1, (ushort)d);
                        msgpack_pack_append_buffer(ref x, len, bs, 3);


                        return 3;
                    }
                }
                else
                {
                    if (d < (1L << 32))
                    {
                        /* unsigned 32 */
                        byte[] bs = new byte[5];
                        bs[0] =0xce ; 

                        SysDef._msgpack_store32(bs, 1, (uint)d);
                        msgpack_pack_append_buffer(ref x, len, bs, 5);


                        return 5;
                    }
                    else
                    {
                        /* unsigned 64 */
                        byte[] bs = new byte[9];
                        bs[0] = 0xcf;
                        // d is at least 2^32 and positive here, so passing the long is intended to
                        // store the same 64-bit pattern as the unsigned form.
                        SysDef._msgpack_store64(bs, 1, d);
                        msgpack_pack_append_buffer(ref x, len, bs, 9);


                        return 9;
                    }
                }
            }
        }
        /// <summary>
        /// Always emits the 5-byte float 32 form (0xca) regardless of value; the float is written
        /// into UnionObject's f member and its i member is what gets stored after the header.
        /// </summary>
        public static UInt32 msgpack_pack_real_float(ref byte[] x,  UInt32 len, float d)
        {


            UnionObject un = new UnionObject();
            un.f = d;

            byte[] bs = new byte[1 + 4];
            bs[0] = 0xca ;

            // The four payload bytes come from un.i, the member read back after setting un.f.
            SysDef._msgpack_store32(bs, 1, un.i);

            msgpack_pack_append_buffer(ref x, len, bs, 5);

            return 5;

        }
        /// <summary>
        /// Double counterpart: always 9 bytes, header 0xcb followed by the 8 bytes stored from
        /// UnionObject64's u64 after its dl member is set.
        /// </summary>
        public static UInt32 msgpack_pack_real_double(ref byte[] x, UInt32 len, double d)
        {

            UnionObject64 un = new UnionObject64();
            un.dl = d;

            byte[] bs = new byte[1 + 8];
            bs[0] =  0xcb;

            SysDef._msgpack_store64(bs, 1, un.u64);
            msgpack_pack_append_buffer(ref x, len, bs, 9);

            return 9;
        }

        /// <summary>
        /// Writes only the array header for n elements; the caller must pack the n elements
        /// afterwards. Under 16 the count is folded into the byte, e.g. n = 3 gives 0x93.
        /// </summary>
        public static UInt32 msgpack_pack_real_array(ref byte[] x, UInt32 len, int n)
        {

            if (n < 16)
            {
                byte[] bs = { (byte)(0x90 | n) };

                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;

            }
            else if (n < (1 << 16))
            {
                // 16 through 65535 elements use 0xdc with a 16-bit count; larger counts fall
                // through to 0xdd with 32 bits.
                byte[] bs = new byte[3];
                bs[0] = 0xdc ;
                SysDef._msgpack_store16(bs, 1, (ushort)n);
                msgpack_pack_append_buffer(ref x, len, bs, 3);

                return 3;
            }
            else
            {
                byte[] bs = new byte[5];
                bs[0] = 0xdd ;
                SysDef._msgpack_store32(bs, 1, (uint)n);

                msgpack_pack_append_buffer(ref x, len, bs, 5);


                return 5;

            }
        }
        /// <summary>
        /// Map header for n key/value pairs, so the caller then packs 2n values; n under 16 folds
        /// into one byte, e.g. n = 2 gives 0x82.
        /// </summary>
        public static UInt32 msgpack_pack_real_map(ref byte[] x, UInt32 len, int n)
        {


            if (n < 16)
            {

                byte[] bs = { (byte)(0x80 | n) };
                msgpack_pack_append_buffer(ref x, len, bs, 1);
                return (UInt32)1;

            }
            else if (n < (1 << 16))
            {
                // 16 through 65535 pairs use 0xde and a 16-bit count; larger counts use 0xdf with
                // 32 bits.
                byte[] bs = new byte[3];
                bs[0] = 0xde;

                SysDef._msgpack_store16(bs, 1, (ushort)n);
                msgpack_pack_append_buffer(ref x, len, bs, 3);

                return 3;

            }
            else
            {
                byte[] bs = new byte[5];
                bs[0] = 0xdf ;


                SysDef._msgpack_store32(bs, 1, (uint)n);
                msgpack_pack_append_buffer(ref x, len, bs, 5);


                return 5;
            }

        }
        /// <summary>
        /// Writes only the length header for n payload bytes; msgpack_pack_real_raw_body must
        /// follow with the bytes. isString enables the 2-byte 0xd9 form, otherwise lengths
        /// 32..65535 go straight to 0xda.
        /// </summary>
        public static UInt32 msgpack_pack_real_raw(ref byte[] x, UInt32 len, int n, bool isString = false)
        {

            // Lengths 0..31 fold into one byte, e.g. n = 5 gives 0xa5.
            if (n < (1 << 5))
            {
                    /* 1 x n */
                byte[] bs = { (byte)(0xa0 | n) };

                msgpack_pack_append_buffer(ref x, len, bs, 1);

                return 1;
            }
            else if (isString && n < 0b1111_1111)
            {
                // The test is n < 255, so a 255-byte string skips this form and is written with
                // the 3-byte 0xda header.
                byte[] bs = { 0xd9, (byte)(n & 0b1111_1111) };
                msgpack_pack_append_buffer(ref x, len, bs, 2);

                return 2;

            }
            else if (n < (1 << 16))
            {
                // Lengths up to 65535 use 0xda with a 16-bit length; anything longer uses 0xdb
                // with 32 bits.
                byte[] bs = new byte[3];
                bs[0] = 0xda ;

                SysDef._msgpack_store16(bs, 1, (ushort)n);

                msgpack_pack_append_buffer(ref x, len, bs, 3);

                return 3;
            }
            else
            {
                byte[] bs = new byte[5];
                bs[0] = 0xdb ;


                SysDef._msgpack_store32(bs, 1, (UInt32)n);

                msgpack_pack_append_buffer(ref x, len, bs, 5);

                return 5;

             }

        }
        /// <summary>
        /// Appends the payload after a header from msgpack_pack_real_raw, typically len +=
        /// msgpack_pack_real_raw(ref x, len, n, true) followed by len +=
        /// msgpack_pack_real_raw_body(ref x, len, b, n).
        /// </summary>
        public static UInt32 msgpack_pack_real_raw_body(ref byte[] x,  UInt32 len, byte[] b, int n)
        {

            // Room is checked for n bytes while the whole of b is copied, so b is expected to be
            // exactly n bytes long.
            msgpack_pack_append_buffer(ref x, len, b, (UInt32)n);

            return (UInt32)n;
        }
    }
}
