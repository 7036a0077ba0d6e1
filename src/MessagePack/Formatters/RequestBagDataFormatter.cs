#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class RequestBagDataFormatter : IMessagePackFormatter<RequestBagData>
    {
        /// <summary>
        /// Translates a key read from input into the index 0 to 6 that selects a case in
        /// Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Encoded in the same order as ____keyMapping, so ____stringByteKeys[i] is the key for
        /// switch case i.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public RequestBagDataFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "user_id", 0 },
                { "inventory_time", 1 },
                { "recently_kinds", 2 },
                { "recently_time", 3 },
                { "limit", 4 },
                { "cmd", 5 },
                { "worker_area", 6 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("user_id"),
                MessagePackBinary.GetEncodedStringBytes("inventory_time"),
                MessagePackBinary.GetEncodedStringBytes("recently_kinds"),
                MessagePackBinary.GetEncodedStringBytes("recently_time"),
                MessagePackBinary.GetEncodedStringBytes("limit"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::RequestBagData value, IFormatterResolver formatterResolver)
        {
            // Null is written as nil, so Deserialize's nil check can return null.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // Seven is within the one-byte fixmap limit of 15. Growing this type past 15 entries
            // would need a larger map header.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 7);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // Each Int32 field is written straight into the buffer, and each reference-type field
            // is handed to the resolver's formatter for its type.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.user_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.inventory_time);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            // recently_kinds is written by the List<string> formatter that the resolver supplies.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref bytes, offset, value.recently_kinds, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.recently_time);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.limit);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // The result is the total written, so a caller can move its own offset past this
            // object.
            return offset - startOffset;
        }

        public global::RequestBagData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // Consumes the single nil byte and yields null.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // The count read here drives the loop below. A map with zero entries produces an
            // object whose fields are all default.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::RequestBagData();
            var user_id = default(int);
            var inventory_time = default(int);
            var recently_kinds = default(global::System.Collections.Generic.List<string>);
            var recently_time = default(int);
            var limit = default(int);
            var cmd = default(string);
            // Defaults apply to absent keys. For example, input {"limit": 10, "cmd": "bag"} gives
            // limit 10 and cmd "bag", with user_id, inventory_time and recently_time 0 and
            // recently_kinds and worker_area null.
            var worker_area = default(int[]);

            // On each pass the key's size is added inside the body, and the value's size is added
            // by the increment through readSize.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // A name outside the seven known keys is skipped with its value rather than
                // rejected.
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
                        inventory_time = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 2:
                        // Deserializes recently_kinds with the same List<string> formatter type
                        // that Serialize used, so both sides agree on the layout.
                        recently_kinds = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 3:
                        recently_time = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 4:
                        limit = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 5:
                        cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 6:
                        worker_area = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }

            // Replaces readSize with the whole map's length, counted from startOffset.
            readSize = offset - startOffset;

            // Fields are set only after the loop, so a value repeated in the input leaves just its
            // last occurrence.
            ____result.user_id = user_id;
            ____result.inventory_time = inventory_time;
            ____result.recently_kinds = recently_kinds;
            ____result.recently_time = recently_time;
            ____result.limit = limit;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
