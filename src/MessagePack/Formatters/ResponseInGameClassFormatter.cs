#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class ResponseInGameClassFormatter : IMessagePackFormatter<ResponseInGameClass>
    {
        /// <summary>
        /// Maps an incoming key to the index 0 to 3 that selects the matching case.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Keys pre-encoded as MessagePack strings. "type", for example, is four ASCII bytes plus a
        /// one-byte fixstr header, five bytes in all.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public ResponseInGameClassFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "sender_id", 0 },
                { "type", 1 },
                { "cmd", 2 },
                { "worker_area", 3 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("sender_id"),
                MessagePackBinary.GetEncodedStringBytes("type"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::ResponseInGameClass value, IFormatterResolver formatterResolver)
        {
            // A null instance is written as nil, and Deserialize returns null for it.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // 4 fits in a one-byte fixmap header, which allows at most 15 entries. It must equal
            // the number of pairs below.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.sender_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // sender_id and type are plain ints written directly. cmd and the int array use the
            // resolver's formatters.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.type);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // Byte count from the header to the end of worker_area.
            return offset - startOffset;
        }

        public global::ResponseInGameClass Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // Only the one nil byte is consumed before returning null.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // Reads the number of entries, which may differ from four, and how big the header was.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::ResponseInGameClass();
            var sender_id = default(int);
            var type = default(int);
            var cmd = default(string);
            // Start values for fields the input may omit: 0 for the ints, null for cmd and
            // worker_area.
            var worker_area = default(int[]);

            // readSize is set by every branch, and the increment adds it so the next key is read
            // from the right place.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // A key that is not one of the four has its value skipped as a whole block.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        sender_id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1:
                        type = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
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

            // Total size of the map just read, passed back to the caller.
            readSize = offset - startOffset;

            // Assigned after the loop, so a key repeated in the input contributes only its last
            // value.
            ____result.sender_id = sender_id;
            ____result.type = type;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
