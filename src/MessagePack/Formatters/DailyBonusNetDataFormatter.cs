/*
 * Converts DailyBonusNetData to and from a MessagePack map whose keys are field-name strings. The
 * constructor builds two parallel tables from the same nine names: a lookup from encoded key bytes
 * to a small index for reading, and pre-encoded key bytes for writing. Serialize writes all nine
 * pairs in index order. Deserialize accepts pairs in any order, matches each key through the
 * lookup, skips keys it does not know, and then copies the collected values into a new object.
 * Nested lists, arrays and strings go to formatters fetched from the resolver that both methods
 * receive.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable CS1591
#pragma warning disable SA1312 // invalid variable name
namespace MessagePack.Formatters
{
    public sealed class DailyBonusNetDataFormatter : IMessagePackFormatter<DailyBonusNetData>
    {
        /// <summary>
        /// Maps a key's bytes to the index used by the switch in Deserialize. Index n must name the
        /// same field as ____stringByteKeys[n] and as case n, so all three must change together.
        /// </summary>
        private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds each key already encoded as a MessagePack string, with its header, so Serialize
        /// can copy it with WriteRaw instead of encoding it on every call.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;
        public DailyBonusNetDataFormatter()
        {
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary(){{"is_checked", 0}, {"continue_sign_amount", 1}, {"next_checkin_time", 2}, {"reward_data", 3}, {"today_count", 4}, {"interval", 5}, {"countdown", 6}, {"cmd", 7}, {"worker_area", 8}, };
            this.____stringByteKeys = new byte[][]{global::MessagePack.MessagePackBinary.GetEncodedStringBytes("is_checked"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("continue_sign_amount"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("next_checkin_time"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("reward_data"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("today_count"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("interval"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("countdown"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area"), };
        }

        /// <summary>
        /// Writes value into bytes starting at offset and returns the number of bytes written, not
        /// the new offset. bytes is passed by ref because the writers may swap in a larger array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, DailyBonusNetData value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null object becomes a single nil marker, and its size is returned without writing
            // any map.
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            
            var startOffset = offset;
            // A fixmap header stores up to 15 entries in one byte, so 9 fits. The count must equal
            // the key/value pairs written below, or a reader will misparse everything after this
            // object.
            offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 9);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.is_checked);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.continue_sign_amount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.next_checkin_time);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            // reward_data is a list of lists. The resolver's formatter writes both levels,
            // including the case where the list is null.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::RewardBonus>>>().Serialize(ref bytes, offset, value.reward_data, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.today_count);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            // interval is written as a 32-bit float, which matches the ReadSingle used in
            // Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.interval);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.countdown, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one object at offset and reports in readSize how many bytes it consumed, so the
        /// caller can step past it.
        /// </summary>
        public DailyBonusNetData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil takes one byte, so readSize is 1 and null is returned.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }
            
            var startOffset = offset;
            // length is the pair count the writer declared. It is not checked against nine and may
            // be larger or smaller.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Each local starts at its default, so a key absent from the input leaves its member
            // at 0, 0f or null.
            var __is_checked__ = default(int);
            var __continue_sign_amount__ = default(int);
            var __next_checkin_time__ = default(int);
            var __reward_data__ = default(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::RewardBonus>>);
            var __today_count__ = default(int);
            var __interval__ = default(float);
            var __countdown__ = default(int[]);
            var __cmd__ = default(string);
            var __worker_area__ = default(int[]);

            // Each pass reads a key and then its value. The loop's increment adds the value's
            // readSize, so every branch below must set readSize to that value's length.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // For an unknown key, the whole value is skipped with ReadNextBlock, so input
                // carrying extra fields still parses.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                // If a key appears twice, the later value overwrites the earlier one.
                switch (key)
                {
                    case 0:
                        __is_checked__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __continue_sign_amount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __next_checkin_time__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 3:
                        __reward_data__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::RewardBonus>>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __today_count__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        __interval__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                        break;
                    case 6:
                        __countdown__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 7:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize now spans the map header and every pair that was read.
            readSize = offset - startOffset;
            
            // The object is built only after every pair has been read, and each member is set from
            // its local.
            var ____result = new DailyBonusNetData();
            ____result.is_checked = __is_checked__;
            ____result.continue_sign_amount = __continue_sign_amount__;
            ____result.next_checkin_time = __next_checkin_time__;
            ____result.reward_data = __reward_data__;
            ____result.today_count = __today_count__;
            ____result.interval = __interval__;
            ____result.countdown = __countdown__;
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
