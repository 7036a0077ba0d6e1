/*
 * Converts RewardBonusResponse to and from a MessagePack map with six string keys. Serialize
 * writes each key from a pre-encoded table, followed by its value. The two lists go through
 * resolver formatters, and the list of RewardState entries relies on the formatter for that type.
 * Deserialize reads pairs in any order into locals, skips unknown keys, and builds the response
 * once the map has been read.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable CS1591
#pragma warning disable SA1312 // invalid variable name
namespace MessagePack.Formatters
{
    public sealed class RewardBonusResponseFormatter : IMessagePackFormatter<RewardBonusResponse>
    {
        private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        private readonly byte[][] ____stringByteKeys;
        public RewardBonusResponseFormatter()
        {
            // Indexes 0 to 5 must stay in step with ____stringByteKeys and with the switch cases
            // in Deserialize.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary(){{"Code", 0}, {"drop_id", 1}, {"reward_data", 2}, {"drop_countdown", 3}, {"cmd", 4}, {"worker_area", 5}, };
            this.____stringByteKeys = new byte[][]{global::MessagePack.MessagePackBinary.GetEncodedStringBytes("Code"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("drop_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("reward_data"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("drop_countdown"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area"), };
        }

        /// <summary>
        /// Returns the count of bytes written from offset. The ref array may be replaced if it
        /// needs to grow.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, RewardBonusResponse value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null response is written as one nil byte.
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            
            var startOffset = offset;
            // Six entries fit the single-byte fixmap header, which holds up to 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 6);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Code);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.drop_id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // reward_data is a flat list of RewardBonus, unlike the nested list in
            // DailyBonusNetData.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::RewardBonus>>().Serialize(ref bytes, offset, value.reward_data, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // drop_countdown is written element by element through the RewardState formatter,
            // which writes each element as a three-entry map.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::RewardBonusResponse.RewardState>>().Serialize(ref bytes, offset, value.drop_countdown, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // The result is the total byte span of the header plus all six pairs.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads a response at offset and reports its byte length through readSize.
        /// </summary>
        public RewardBonusResponse Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker is one byte and yields null.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }
            
            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Locals hold defaults until their key is seen. Absent keys leave 0 or null in the
            // result.
            var __Code__ = default(int);
            var __drop_id__ = default(int);
            var __reward_data__ = default(global::System.Collections.Generic.List<global::RewardBonus>);
            var __drop_countdown__ = default(global::System.Collections.Generic.List<global::RewardBonusResponse.RewardState>);
            var __cmd__ = default(string);
            var __worker_area__ = default(int[]);

            // The loop advances by readSize after each value, so each branch below sets readSize
            // to the length of what it read.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // A key that is not in the lookup has its value skipped with ReadNextBlock.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                switch (key)
                {
                    case 0:
                        __Code__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __drop_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __reward_data__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::RewardBonus>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        // A nil element inside this list makes the RewardState formatter throw, so
                        // that exception stops the whole response from being read.
                        __drop_countdown__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::RewardBonusResponse.RewardState>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 5:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize is replaced by the full span of the map.
            readSize = offset - startOffset;
            
            var ____result = new RewardBonusResponse();
            ____result.Code = __Code__;
            ____result.drop_id = __drop_id__;
            ____result.reward_data = __reward_data__;
            ____result.drop_countdown = __drop_countdown__;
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
