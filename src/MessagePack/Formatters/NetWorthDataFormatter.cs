#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class NetWorthDataFormatter : IMessagePackFormatter<NetWorthData>
    {
        /// <summary>
        /// Resolves each incoming key to 0, 1 or 2.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds complete MessagePack strings, so WriteRaw puts out a valid map key without any
        /// further encoding.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public NetWorthDataFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "total_assets", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("total_assets"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::NetWorthData value, IFormatterResolver formatterResolver)
        {
            // Writes the nil marker for a null object, and Deserialize reads that back as null.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // A fixmap header is one byte and allows up to 15 entries, so 3 fits. It must change
            // if a field is added or removed.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // total_assets is a long and is paired with ReadInt64 when reading. A value such as
            // 3,000,000,000 exceeds the int maximum of 2,147,483,647, so it would not survive a
            // 32-bit read.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.total_assets);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::NetWorthData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // One byte of nil is consumed and null is returned without reading a map.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // The entry count comes from the input, so a map with fewer or more than three entries
            // is still read.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::NetWorthData();
            var total_assets = default(long);
            var cmd = default(string);
            // These defaults stand for any field the input leaves out: 0 for total_assets, null
            // for cmd and worker_area.
            var worker_area = default(int[]);

            // offset advances by the readSize set inside the loop body, which covers one value per
            // pass.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Unknown keys have their value skipped so that the next pass starts at the
                    // following key.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        total_assets = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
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

            // Total bytes from the map header through the last entry, reported to the caller.
            readSize = offset - startOffset;

            ____result.total_assets = total_assets;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
