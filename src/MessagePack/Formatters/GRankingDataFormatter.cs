#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class GRankingDataFormatter : IMessagePackFormatter<GRankingData>
    {
        /// <summary>
        /// Lookup from an encoded key name to a field index, used only while reading.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key strings are encoded once here and then copied out as-is by Serialize, so no key is
        /// re-encoded per call.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public GRankingDataFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "team_id", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("team_id"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::GRankingData value, IFormatterResolver formatterResolver)
        {
            // null is encoded as nil, not as a map.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // The count of 3 must equal the number of key/value pairs that follow. Otherwise a
            // reader would take later bytes as part of this map or stop early.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // team_id is written directly as an int, while cmd and worker_area use formatters from
            // the resolver.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.team_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::GRankingData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // Returns the number of entries and sets readSize to the size of the header alone,
            // which the next line skips.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::GRankingData();
            var team_id = default(int);
            var cmd = default(string);
            // Keys missing from the input leave team_id at 0 and leave cmd and worker_area null.
            var worker_area = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // An unrecognised name is skipped together with its value, so a map with extra
                // entries still decodes.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // Every branch sets readSize, and continue moves on to the loop increment,
                        // which adds readSize to offset.
                        team_id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1:
                        cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 2:
                        worker_area = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }

            // readSize becomes the total number of bytes used by the whole map.
            readSize = offset - startOffset;

            ____result.team_id = team_id;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
