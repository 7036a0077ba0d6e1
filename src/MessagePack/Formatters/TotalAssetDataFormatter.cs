#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class TotalAssetDataFormatter : IMessagePackFormatter<TotalAssetData>
    {
        /// <summary>
        /// Key name to field index, consulted once per entry while reading.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key strings held pre-encoded, so each write is a raw copy.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public TotalAssetDataFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "user_id", 0 },
                { "total_asset", 1 },
                { "cmd", 2 },
                { "worker_area", 3 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("user_id"),
                MessagePackBinary.GetEncodedStringBytes("total_asset"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::TotalAssetData value, IFormatterResolver formatterResolver)
        {
            // Writes nil for a null object, which Deserialize maps back to null.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // The header states four entries and must agree with the pairs written below, within
            // the fixmap maximum of 15.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.user_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // total_asset goes through WriteInt64 and is read with ReadInt64, so values above
            // 2,147,483,647 round-trip intact.
            offset += MessagePackBinary.WriteInt64(ref bytes, offset, value.total_asset);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // The method's result is the number of bytes it wrote.
            return offset - startOffset;
        }

        public global::TotalAssetData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // One nil byte is consumed, and null is returned.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // Obtains the entry count and header size, and the header is skipped next.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::TotalAssetData();
            var user_id = default(int);
            var total_asset = default(long);
            var cmd = default(string);
            // Defaults for keys the input leaves out: user_id and total_asset 0, cmd and
            // worker_area null.
            var worker_area = default(int[]);

            // The increment moves offset past each value by the readSize its branch set, once the
            // key has been passed inside the body.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // A key not in the table has its value skipped, so a map carrying extra entries
                // still decodes.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        user_id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1:
                        total_asset = MessagePackBinary.ReadInt64(bytes, offset, out readSize);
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

            // readSize is finally the total length of the map, counted from startOffset.
            readSize = offset - startOffset;

            // Fields receive their values only after the loop, so for a key given twice the second
            // value wins.
            ____result.user_id = user_id;
            ____result.total_asset = total_asset;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
