/*
 * Decodes single MessagePack values from a byte array at offset len1, with one method per target
 * type. Each method checks the tag byte at len1, writes the decoded value through its ref
 * parameter and returns how many bytes it consumed. It returns 0 when the tag is not one it
 * accepts, so a caller advances its offset by the result and treats 0 as a type mismatch.
 * Multi-byte payloads are read big-endian through SysDef's load helpers. The raw, array and map
 * readers return only the header size plus a length, leaving the body or the elements to the
 * caller.
 */
using System;

namespace RennoNix
{
    /// <summary>
    /// Callers must make sure the whole value lies inside the array. These methods index past len1
    /// with no length check, so an array that is too short raises IndexOutOfRangeException.
    /// </summary>
    internal class UnpackBytes
    {
        /// <summary>
        /// Returns 1 only when the byte at len1 is the nil tag, so the caller skips exactly that
        /// byte. Any other tag returns 0, and the offset should stay where it is.
        /// </summary>
        public static UInt32 msgpack_unpack_real_nil(byte[] x, UInt32 len1)
        {
            if (x[len1] == 0xc0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same one-byte test as the nil check, here for the true tag; a false tag also
        /// returns 0.
        /// </summary>
        public static UInt32 msgpack_unpack_real_true(byte[] x, UInt32 len1)
        {
            if (x[len1] == 0xc3)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Matches only the false tag; msgpack_unpack_real_bool reads either boolean in one call.
        /// </summary>
        public static UInt32 msgpack_unpack_real_false(byte[] x, UInt32 len1)
        {
            if (x[len1] == 0xc2)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Accepts both boolean tags and writes val. On any other tag val keeps its previous value
        /// and 0 is returned.
        /// </summary>
        public static UInt32 msgpack_unpack_real_bool(byte[] x, UInt32 len1, ref bool val)
        {

            if (x[len1] == 0xc3)
            {
                val = true;
            }
            else if (x[len1] == 0xc2)
            {
                val = false;
            }
            else
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Fixnum tags, including the negative range 0xe0 to 0xff, are the value itself and take
        /// one byte. Tag 0xff therefore yields d = 255, not -1, because the byte is stored
        /// unchanged.
        /// </summary>
        public static UInt32 msgpack_unpack_real_uint8(byte[] x, UInt32 len1, ref byte d)
        {
            byte tag = x[len1];

            if ((0x00 <= tag && tag <= 0x7f) || (0xe0 <= tag && tag <= 0xff))
            {
                /* fixnum */
                d = x[len1];
                return 1;

            }
            else
            {
                // pos is the total size taken from the low two bits of the tag: 1 << (tag & 3)
                // payload bytes plus the tag byte. So 0xcc and 0xd0 both give 2.
                ushort pos = 1;
                pos <<= (ushort)(x[len1] & 0x03);
                pos += 1;

                // The payload byte is read only for the tags that carry one, so a lone tag that is
                // then rejected no longer reads past the end of the buffer.
                byte data = (tag == 0xcc || tag == 0xd0) ? x[len1 + 1] : (byte)0;
                // Signed 8 is copied as its raw byte, so a payload of 0xfe gives d = 254.
                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */
                        d = data;
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = data;
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Negative fixnums pass through sbyte before the unsigned cast, so tag 0xff becomes 0xFFFF
        /// rather than 0x00FF. Tags wider than 16 bits return 0.
        /// </summary>
        public static UInt32 msgpack_unpack_real_uint16(byte[] y, UInt32 len1, ref UInt16 d)
        {
            int tag = y[len1];

            if (0x00 <= tag && tag <= 0x7f)
            {
                /* fixnum */
                d = (UInt16)tag;
                return 1;
            }
            else if (0xe0 <= tag && tag <= 0xff)
            {
                /* negative fixnum */
                d = (UInt16)(sbyte)tag;
                return 1;
            }
            else
            {
                // For example, tag 0xcd has low bits 01, so pos = (1 << 1) + 1 = 3: the tag plus a
                // two-byte big-endian payload.
                UInt16 pos = 1;
                pos <<= (UInt16)(tag & 0x03);
                pos += 1;

                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */
                        d = y[len1 + 1];
                        return pos;
                    case 0xcd:/* unsigned 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (UInt16)(sbyte)y[len1 + 1];
                        return pos;
                    // Signed 16 is loaded as its raw 16-bit pattern, which fits UInt16 unchanged.
                    case 0xd1:/* signed 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Accepts every integer tag up to 32 bits. The 64-bit tags 0xcf and 0xd3 fall to the
        /// default case and return 0.
        /// </summary>
        public static UInt32 msgpack_unpack_real_uint32(byte[] y, UInt32 len1, ref UInt32 d)
        {
            int tag = y[len1];

            if (0x00 <= tag && tag <= 0x7f)
            {
                /* fixnum */
                d = (byte)tag;
                return 1;
            }
            else if (0xe0 <= tag && tag <= 0xff)
            {
                /* negative fixnum */
                d = (UInt32)(sbyte)tag;
                return 1;
            }
            else
            {
                // Tag 0xce has low bits 10, so pos = (1 << 2) + 1 = 5.
                UInt32 pos = 1u;
                pos <<= (tag & 0x03);
                pos += 1u;
                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */
                        d = y[len1 + 1];
                        return pos;
                    case 0xcd:/* unsigned 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xce:/* unsigned 32 */
                        d = SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (UInt32)(sbyte)y[len1 + 1];
                        return pos;
                    case 0xd1:/* signed 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    // Signed 32 keeps its raw bit pattern in the unsigned result.
                    case 0xd2:/* signed 32 */
                        d = SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Accepts all eight sized integer tags. For the 64-bit ones, 0xcf and 0xd3, pos = (1
        /// &lt;&lt; 3) + 1 = 9.
        /// </summary>
        public static UInt32 msgpack_unpack_real_uint64(byte[] y, UInt32 len1, ref UInt64 d)
        {
            int tag = y[len1];

            if (0x00 <= tag && tag <= 0x7f)
            {
                /* fixnum */
                d = (byte)tag;
                return 1;
            }
            else if (0xe0 <= tag && tag <= 0xff)
            {
                /* negative fixnum */
                d = (UInt64)(sbyte)tag;
                return 1;
            }
            else
            {
                UInt32 pos = 1u;
                pos <<= (tag & 0x03);
                pos += 1u;
                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */                        
                        d = y[len1 + 1];
                        return pos;
                    case 0xcd:/* unsigned 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xce:/* unsigned 32 */
                        d = SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    case 0xcf:/* unsigned 64 */
                        d = SysDef._msgpack_load64(y, (int)len1 + 1);
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (UInt64)(sbyte)y[len1 + 1];
                        return pos;
                    case 0xd1:/* signed 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xd2:/* signed 32 */
                        d = SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    case 0xd3:/* signed 64 */
                        d = SysDef._msgpack_load64(y, (int)len1 + 1);
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Fixnums are reinterpreted as sbyte, so tag 0xff yields -1 and 0x7f yields 127.
        /// </summary>
        public static UInt32 msgpack_unpack_real_int8(byte[] x, UInt32 len1, ref sbyte d)
        {

            byte tag = x[len1];

            if (0x00 <= tag && tag <= 0x7f || 0xe0 <= tag && tag <= 0xff)
            {
                /* fixnum */
                d = (sbyte)x[len1];
                return 1;

            }
            else
            {
                uint pos = 1;
                pos <<= (int)(x[len1] & 0x03);
                pos += 1;

                // Unsigned 8 is also forced into sbyte, so a payload of 200 becomes -56.
                byte data = (tag == 0xcc || tag == 0xd0) ? x[len1 + 1] : (byte)0;
                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */
                        d = (sbyte)data;
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (sbyte)data;
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Positive fixnums widen as bytes and negative ones through sbyte, so tag 0xe0 gives -32.
        /// Tags wider than 16 bits return 0.
        /// </summary>
        public static UInt32 msgpack_unpack_real_int16(byte[] y, UInt32 len1, ref Int16 d)
        {
            int tag = y[len1];

            if (0x00 <= tag && tag <= 0x7f)
            {
                /* fixnum */
                d = (byte)tag;
                return 1;
            }
            else if (0xe0 <= tag && tag <= 0xff)
            {
                /* negative fixnum */
                d = (sbyte)tag;
                return 1;
            }
            else
            {
                UInt16 pos = 1;
                pos <<= (UInt16)(tag & 0x03);
                pos += 1;

                switch (tag)
                {

                    case 0xcc:/* unsigned 8 */
                        d = y[len1 + 1];
                        return pos;
                    // The uint16 payload is reinterpreted as Int16, so bytes 0x80 0x00 decode to
                    // -32768.
                    case 0xcd:/* unsigned 16 */
                        d = (Int16)SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (sbyte)y[len1 + 1];
                        return pos;
                    case 0xd1:/* signed 16 */
                        d = (Int16)SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        public static UInt32 msgpack_unpack_real_int32(byte[] y, UInt32 len1, ref Int32 d)
        {
            int tag = y[len1];

            if (0x00 <= tag && tag <= 0x7f)
            {
                /* fixnum */
                d = (int)tag;
                return 1;
            }
            else if (0xe0 <= tag && tag <= 0xff)
            {
                /* negative fixnum */
                d = (sbyte)tag;
                return 1;
            }
            else
            {
                UInt32 pos = 1u;
                pos <<= (tag & 0x03);
                pos += 1u;

                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */
                        d = y[len1 + 1];
                        return pos;
                    case 0xcd:/* unsigned 16 */
                        d = SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xce:/* unsigned 32 */
                        d = (Int32)SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (sbyte)y[len1 + 1];
                        return pos;
                    // Going through Int16 first carries the sign into the 32-bit result, so 0xd1
                    // 0xff 0xfe gives -2. Unsigned 16 above widens without sign.
                    case 0xd1:/* signed 16 */
                        d = (Int16)SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xd2:/* signed 32 */
                        d = (Int32)SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Unsigned payloads widen without sign. Signed ones pass through Int16 or Int32 so that
        /// negatives keep their sign; 0xd2 followed by four 0xff bytes gives -1.
        /// </summary>
        public static UInt32 msgpack_unpack_real_int64(byte[] y, UInt32 len1, ref Int64 d)
        {
            int tag = y[len1];

            if (0x00 <= tag && tag <= 0x7f)
            {
                /* fixnum */
                d = tag;
                return 1;
            }
            else if (0xe0 <= tag && tag <= 0xff)
            {
                /* negative fixnum */
                d = (sbyte)tag;
                return 1;
            }
            else
            {
                UInt32 pos = 1u;
                pos <<= (tag & 0x03);
                pos += 1u;
                switch (tag)
                {
                    case 0xcc:/* unsigned 8 */
                        d = y[len1 + 1];
                        return pos;
                    case 0xcd:/* unsigned 16 */
                        d = (Int64)SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xce:/* unsigned 32 */
                        d = SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    case 0xcf:/* unsigned 64 */
                        d = (Int64)SysDef._msgpack_load64(y, (int)len1 + 1);
                        return pos;
                    case 0xd0:/* signed 8 */
                        d = (sbyte)y[len1 + 1];
                        return pos;
                    case 0xd1:/* signed 16 */
                        d = (Int16)SysDef._msgpack_load16(y, (int)len1 + 1);
                        return pos;
                    case 0xd2:/* signed 32 */
                        d = (Int32)SysDef._msgpack_load32(y, (int)len1 + 1);
                        return pos;
                    case 0xd3:/* signed 64 */
                        d = (Int64)SysDef._msgpack_load64(y, (int)len1 + 1);
                        return pos;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Accepts a 32-bit float (0xca, 5 bytes) or a 64-bit double (0xcb, 9 bytes). A double is
        /// narrowed to float, so precision beyond float is lost.
        /// </summary>
        public static UInt32 msgpack_unpack_real_float(byte[] y, UInt32 len1, ref float d)
        {

            int tag = y[len1];

            // pos is computed for every tag but returned only for the two float tags. Integer tags
            // and all others return 0, since this method does not convert them.
            UInt32 pos;
            pos = 1;
            pos <<= (tag & 0x03);
            pos += 1;
            if (tag == 0xca)
            {
                UnionObject O = new UnionObject();
                O.i = SysDef._msgpack_load32(y, (int)len1 + 1);
                d = O.f;
                return pos;
            }
            else if (tag == 0xcb)
            {
                UnionObject64 O = new UnionObject64();
                O.u64 = SysDef._msgpack_load64(y, (int)len1 + 1);
                d = (float)O.dl;
                return pos;
            }
            return 0;
        }

        /// <summary>
        /// Mirrors the float reader with the tag checks in the other order. A 0xca single widens to
        /// double exactly.
        /// </summary>
        public static UInt32 msgpack_unpack_real_double(byte[] y, UInt32 len1, ref double d)
        {
            int tag = y[len1];

            UInt32 pos = 1u;
            pos <<= (tag & 0x03);
            pos += 1u;
            if (tag == 0xcb)
            {
                UnionObject64 O = new UnionObject64();
                O.u64 = SysDef._msgpack_load64(y, (int)len1 + 1);
                d = O.dl;
                return pos;
            }
            else if (tag == 0xca)
            {
                UnionObject O = new UnionObject();
                O.i = SysDef._msgpack_load32(y, (int)len1 + 1);
                d = O.f;
                return pos;
            }
            return 0;
        }

        /// <summary>
        /// Reads only a string or binary header. len receives the body length and the return value
        /// is the header size, so the body starts at len1 plus the result. For example, tag 0xa5
        /// gives pos = 5 + 1 = 6, len = 5 and a return of 1.
        /// </summary>
        public static UInt32 msgpack_unpack_real_raw(byte[] y, UInt32 len1, ref int len)
        {

            UInt32 pos = 0;

            int tag = y[len1];
            if (0xa0 <= tag && tag <= 0xbf)
            {
                /* FixRaw */
                pos = (UInt32)((uint)(tag & 0x1f) + 1);
                len = (int)pos - 1;
                return 1;
            }
            else
            {
                pos = (UInt32)((2 << (tag & 0x01)) + 1);

                // The 8-, 16- and 32-bit length forms return header sizes of 2, 3 and 5: the tag
                // plus a big-endian length.
                if (tag == 0xd9)
                {
                    /* RAW8 */
                    len = y[len1 + 1];
                    return 2;
                }
                else if (tag == 0xda)
                {
                    /* RAW16 */
                    len = (int)SysDef._msgpack_load16(y, (int)len1 + 1);
                    return 3;
                }
                else if (tag == 0xdb)
                {
                    /* RAW32 */
                    len = (int)SysDef._msgpack_load32(y, (int)len1 + 1);
                    return 5;
                }

                // On an unknown tag len is reset to 0, so its earlier value does not survive a
                // failed read.
                len = 0;
                return 0;
            }
        }

        public static UInt32 msgpack_unpack_real_raw_body(byte[] x, UInt32 len1, byte[] b, int len)
        {
            return 0;
        }

        /// <summary>
        /// Reads an array header: len gets the element count and the return value is the header
        /// size. Each element must then be decoded in turn, starting at len1 plus that size.
        /// FixArray 0x93 gives len 3 and returns 1.
        /// </summary>
        public static UInt32 msgpack_unpack_real_array(byte[] y, UInt32 len1, ref int len)
        {
            UInt32 pos = 0;

            int tag = y[len1];
            if (0x90 <= tag && tag <= 0x9f)
            {
                /* FixArray */
                pos = (UInt32)((uint)(tag & 0xf) + 1);
                len = (int)pos - 1;
                return 1;
            }
            else
            {
                // The size comes from the low tag bit. 0xdc has bit 0 clear, so (2 << 0) + 1 = 3.
                // 0xdd has it set, so (2 << 1) + 1 = 5.
                pos = (UInt32)((2 << (tag & 0x01)) + 1);

                if (tag == 0xdc)
                {
                    len = (int)SysDef._msgpack_load16(y, (int)len1 + 1);
                }
                else if (tag == 0xdd)
                {
                    len = (int)SysDef._msgpack_load32(y, (int)len1 + 1);
                }
                else
                {
                    len = 0;
                    return 0;
                }
            }
            return pos;
        }

        /// <summary>
        /// Works like the array reader but for maps, where len counts key-value pairs, so 2 × len
        /// values follow the header. FixMap 0x82 gives len 2 and returns 1.
        /// </summary>
        public static UInt32 msgpack_unpack_real_map(byte[] y, UInt32 len1, ref int len)
        {
            UInt32 pos = 0;

            int tag = y[len1];
            if (0x80 <= tag && tag <= 0x8f)
            {
                /* FixMap */
                pos = (UInt32)((uint)(tag & 0xf) + 1);
                len = (int)pos - 1;
                return 1;
            }
            else
            {
                // By the same low-bit rule as arrays, 0xde gives a 3-byte header and 0xdf a 5-byte
                // one.
                pos = (UInt32)((2 << (tag & 0x01)) + 1);

                if (tag == 0xde)
                {
                    len = (int)SysDef._msgpack_load16(y, (int)len1 + 1);
                }
                else if (tag == 0xdf)
                {
                    len = (int)SysDef._msgpack_load32(y, (int)len1 + 1);
                }
                else
                {
                    len = 0;
                    return 0;

                }
            }
            return pos;
        }
    }
}
