#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class ResetQuestLineClassFormatter : IMessagePackFormatter<ResetQuestLineClass>
    {
        /// <summary>
        /// Gives the field index for a key name read from input.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Key strings already encoded as MessagePack strings, written out with no further
        /// conversion.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ResetQuestLineClassFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "line", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("line"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::ResetQuestLineClass value, IFormatterResolver formatterResolver)
        {
            // A null instance becomes one nil byte.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // The header count, 3, has to match the pairs written below, or the rest of the buffer
            // is misread.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // line is an int written directly. The two reference-type fields are written by
            // formatters from the resolver.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.line);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // Returns the number of bytes this call added to the buffer.
            return offset - startOffset;
        }

        public global::ResetQuestLineClass Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil is one byte long, hence readSize = 1.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // Reads the entry count and the header size, then steps past the header.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::ResetQuestLineClass();
            var line = default(int);
            var cmd = default(string);
            var worker_area = default(int[]);

            // Each pass reads one key, then one value, and readSize from the value step moves
            // offset to the next key.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // An unknown name costs only a skip of its value, so other entries are still read.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        line = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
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

            // The caller learns the full size of the map through readSize.
            readSize = offset - startOffset;

            ____result.line = line;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
