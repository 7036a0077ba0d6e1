/*
 * Converts DialogRequst objects to and from a MessagePack map with five entries, keyed by the
 * field names as strings. The constructor builds two tables that share one index order: a
 * name-to-index lookup used when reading, and pre-encoded key bytes used when writing. That order
 * must match the switch in Deserialize and the write sequence in Serialize. Serialize writes the
 * keys in a fixed order, while Deserialize takes entries in any order and skips names it does not
 * know.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack.Formatters
{
    public sealed class DialogRequstFormatter : IMessagePackFormatter<DialogRequst>
    {
        /// <summary>
        /// Maps each incoming key to the field index 0 to 4 that the switch in Deserialize acts on.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Each entry is a complete MessagePack string, header plus UTF-8 bytes, so Serialize can
        /// copy it out as a map key. For example, "npc_id" has six ASCII bytes and becomes seven
        /// bytes with a one-byte fixstr header.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        public DialogRequstFormatter()
        {
            ____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_id", 0 },
                { "npc_name", 1 },
                { "message", 2 },
                { "cmd", 3 },
                { "worker_area", 4 }
            };

            ____stringByteKeys = new byte[][]{
                MessagePackBinary.GetEncodedStringBytes("npc_id"),
                MessagePackBinary.GetEncodedStringBytes("npc_name"),
                MessagePackBinary.GetEncodedStringBytes("message"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };

        }

        public int Serialize(ref byte[] bytes, int offset, global::DialogRequst value, IFormatterResolver formatterResolver)
        {
            // A null object is written as a single nil byte instead of a map, and Deserialize
            // reads that back as null.
            if (value == null) return MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;

            // Five fits the one-byte fixmap form, which holds at most 15 entries. This count must
            // equal the number of key/value pairs written below.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.npc_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // The int is written directly, but the strings and the int array go through formatters
            // looked up from the resolver on each call.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.npc_name, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.message, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::DialogRequst Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // Nil takes one byte, so readSize is 1 and no map is read.
            if (MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }

            var startOffset = offset;
            // length is the entry count found in the input, not the five fields known here, so
            // both missing and extra entries are tolerated.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            var ____result = new global::DialogRequst();
            // A field absent from the input keeps its default: 0 for the int, null for the strings
            // and the array.
            var npc_id = default(int);
            var npc_name = default(string);
            var message = default(string);
            var cmd = default(string);
            var worker_area = default(int[]);

            // Each branch sets readSize to the size of the value it consumed, and the loop's
            // increment adds that to offset before the next key is read.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                // An unknown key has its whole value skipped by ReadNextBlock. For example, an
                // entry "extra": [1, 2] is passed over and reading goes on with the next key.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                // If a key appears twice, the later value overwrites the earlier one.
                switch (key)
                {
                    case 0:
                        npc_id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        continue;
                    case 1:
                        npc_name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 2:
                        message = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 3:
                        cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    case 4:
                        worker_area = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        continue;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        continue;
                }
            }

            // Reports everything consumed from startOffset to the caller, including the header and
            // all entries, skipped ones too.
            readSize = offset - startOffset;

            ____result.npc_id = npc_id;
            ____result.npc_name = npc_name;
            ____result.message = message;
            ____result.cmd = cmd;
            ____result.worker_area = worker_area;
            return ____result;
        }
    }
}
