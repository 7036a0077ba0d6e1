/*
 * Converts RewardBonusRequest to and from a MessagePack map with five string keys. The constructor
 * pairs each key name with an index used by both directions. Serialize writes the five pairs in
 * index order. Deserialize collects values into locals by key, skips unknown keys, and then fills
 * a new request. The id member goes on the wire under the key "drop_id".
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable CS1591
#pragma warning disable SA1312 // invalid variable name
namespace MessagePack.Formatters
{
    public sealed class RewardBonusRequestFormatter : IMessagePackFormatter<RewardBonusRequest>
    {
        private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        private readonly byte[][] ____stringByteKeys;
        public RewardBonusRequestFormatter()
        {
            // Index 0 is "drop_id", and it is bound to the id member in both Serialize and
            // Deserialize.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary(){{"drop_id", 0}, {"user_id", 1}, {"Code", 2}, {"cmd", 3}, {"worker_area", 4}, };
            this.____stringByteKeys = new byte[][]{global::MessagePack.MessagePackBinary.GetEncodedStringBytes("drop_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("user_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Code"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area"), };
        }

        /// <summary>
        /// Returns the bytes written from offset. bytes is passed by ref because a write may
        /// replace the array with a larger one.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, RewardBonusRequest value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null request is written as a single nil byte.
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            
            var startOffset = offset;
            // Five entries fit in the one-byte fixmap header, which holds up to 15. The count must
            // match the pairs written below.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // The value of the id member is written after the "drop_id" key.
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.user_id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Code);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            // worker_area is an int array written by the resolver's formatter, which also covers
            // null.
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads a request at offset and returns its byte length through readSize.
        /// </summary>
        public RewardBonusRequest Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil occupies one byte and produces null.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }
            
            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Any key not present leaves its member at 0 or null.
            var __id__ = default(int);
            var __user_id__ = default(int);
            var __Code__ = default(int);
            var __cmd__ = default(string);
            var __worker_area__ = default(int[]);

            // Each value's readSize is added by the loop increment after the body runs, so every
            // branch must set it.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A key that is not found has its value skipped whole, which leaves the reader
                // aligned on the next key.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                // When the same key appears twice, the last occurrence wins.
                switch (key)
                {
                    case 0:
                        __id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __user_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __Code__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize is reset to cover the whole map, from startOffset to the end of the last
            // pair.
            readSize = offset - startOffset;
            
            var ____result = new RewardBonusRequest();
            ____result.id = __id__;
            ____result.user_id = __user_id__;
            ____result.Code = __Code__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }
}
#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
#pragma warning restore SA1312 // invalid variable name
#pragma warning restore CS1591
