/*
 * Converts RewardBonusResponse.RewardState to and from a MessagePack map with three integer
 * fields: drop_id, reward_image and timer. Serialize always writes a three-entry map and has no
 * nil branch. Deserialize rejects nil with an exception rather than returning null. Otherwise it
 * follows the same key lookup, skipping and default rules as the other formatters here.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable CS1591
#pragma warning disable SA1312 // invalid variable name
namespace MessagePack.Formatters
{
    public sealed class RewardBonusResponse_RewardStateFormatter : IMessagePackFormatter<RewardBonusResponse.RewardState>
    {
        private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        private readonly byte[][] ____stringByteKeys;
        public RewardBonusResponse_RewardStateFormatter()
        {
            // The three indexes must match ____stringByteKeys and the cases in Deserialize.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary(){{"drop_id", 0}, {"reward_image", 1}, {"timer", 2}, };
            this.____stringByteKeys = new byte[][]{global::MessagePack.MessagePackBinary.GetEncodedStringBytes("drop_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("reward_image"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("timer"), };
        }

        /// <summary>
        /// Returns the bytes written from offset. Unlike the other formatters here, there is no
        /// null check, so a map is always written.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, RewardBonusResponse.RewardState value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            var startOffset = offset;
            // Three entries fit the one-byte fixmap header.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.drop_id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.reward_image);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.timer);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one RewardState at offset and sets readSize to its byte length, so the list
        /// formatter can step to the next element.
        /// </summary>
        public RewardBonusResponse.RewardState Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil is not accepted here. It raises InvalidOperationException instead of producing a
            // value.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset)) { throw new System.InvalidOperationException("typecode is null, struct not supported"); }
            
            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Any of the three keys that is missing leaves its member at 0.
            var __drop_id__ = default(int);
            var __reward_image__ = default(int);
            var __timer__ = default(int);

            // readSize from each branch is added by the loop increment, so each branch must set
            // it.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // For an unknown key, the whole value is skipped, which keeps the offset aligned
                // on the next key.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                switch (key)
                {
                    case 0:
                        __drop_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __reward_image__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __timer__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize is set to the full map span, from the header through the last pair.
            readSize = offset - startOffset;
            
            // The result is built after the loop, and later duplicates of a key have already
            // overwritten earlier ones.
            var ____result = new RewardBonusResponse.RewardState();
            ____result.drop_id = __drop_id__;
            ____result.reward_image = __reward_image__;
            ____result.timer = __timer__;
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
