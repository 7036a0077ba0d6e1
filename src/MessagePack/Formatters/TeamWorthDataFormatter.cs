#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class TeamWorthDataFormatter : IMessagePackFormatter<TeamWorthData>
    {
        /// <summary>
        /// Finds the field index for each key name met while reading.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Encoded key strings, index-aligned with ____keyMapping, that Serialize copies verbatim
        /// in front of each value.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public TeamWorthDataFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "team_worth", 0 },
                { "team_ranking", 1 },
                { "cmd", 2 },
                { "worker_area", 3 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("team_worth"),
                MessagePackBinary.GetEncodedStringBytes("team_ranking"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::TeamWorthData value, IFormatterResolver formatterResolver)
        {
            // Null becomes the one-byte nil marker.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // The count must match the four pairs written below. The one-byte fixmap form used
            // here allows up to 15.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // team_worth and team_ranking are strings, so unlike the numeric fields in other
            // formatters they need the string formatter, not a direct write.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.team_worth, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.team_ranking, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // Returns the size of the encoded map in bytes.
            return offset - startOffset;
        }

        public global::TeamWorthData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil input consumes one byte and produces null.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // The map may hold any number of entries, and this count alone decides how many pairs
            // the loop reads.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::TeamWorthData();
            var team_worth = default(string);
            var team_ranking = default(string);
            var cmd = default(string);
            // Each of these stays null unless the input supplies its key. For example, an empty
            // map yields an object with all four fields null.
            var worker_area = default(int[]);

            // Per pass, offset moves past the key in the body and past the value in the increment,
            // using the readSize each branch sets.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // Unknown names are skipped with ReadNextBlock, which also sets readSize to the
                // skipped value's length.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        team_worth = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 1:
                        team_ranking = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 2:
                        cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 3:
                        worker_area = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }

            // Reports the full map size from startOffset, covering every entry, skipped or not.
            readSize = offset - startOffset;

            // The object is filled only once all entries are read, so repeated keys leave their
            // last value.
            ____result.team_worth = team_worth;
            ____result.team_ranking = team_ranking;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
