/*
 * Converts seven message types from SocktProtocol.WcNpcControl to and from MessagePack maps keyed
 * by field-name strings, with one IMessagePackFormatter per type. Each formatter builds two tables
 * in its constructor: pre-encoded key bytes that Serialize copies into the output, and an
 * AutomataDictionary that Deserialize uses to turn a key read from the input into a case number.
 * Serialize writes a map header with a fixed count, then each key followed by its value, and
 * returns the byte count. Deserialize reads keys in any order, skips ones it does not know, and
 * builds the object only after the whole map has been read. Lists, arrays, strings and
 * MobileNPCType values go through formatters taken from the resolver passed to each call.
 */
namespace MessagePack.Formatters.SocktProtocol.WcNpcControl
{
    using MessagePack;

    /// <summary>
    /// Encodes AgreeCreateNPC as a three-entry map with the keys create_data, cmd and worker_area;
    /// create_data is a list of CreateNPC, and how each element is encoded is left to the formatter
    /// the resolver supplies for that list type.
    /// </summary>
    public sealed class AgreeCreateNPCFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.AgreeCreateNPC>
    {
        /// <summary>
        /// Read-side table: matches the raw UTF-8 bytes of an incoming key against the known names
        /// without first building a string, and yields the number that selects a case in the switch
        /// in Deserialize.
        /// </summary>
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Write-side table: each entry is a complete MessagePack string, header plus UTF-8 bytes,
        /// so Serialize can copy it unchanged. For example "cmd" is a one-byte fixstr header and
        /// three characters, four bytes in all, and "worker_area" is twelve. These indexes only
        /// have to match the indexes Serialize uses.
        /// </summary>
        readonly byte[][] ____stringByteKeys;

        /// <summary>
        /// Both tables are filled once per instance, so encoding the key names costs nothing on
        /// later calls. Apart from them the instance holds no state, so one instance can handle
        /// many messages in turn.
        /// </summary>
        public AgreeCreateNPCFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "create_data", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("create_data"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        /// <summary>
        /// Writes value starting at offset and returns how many bytes were written. bytes is passed
        /// by ref because the MessagePackBinary writers may swap in a larger array when room runs
        /// out, so callers must keep using the array they get back.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.AgreeCreateNPC value, IFormatterResolver formatterResolver)
        {
            // A null message becomes a single nil byte instead of a map, and Deserialize turns
            // that byte back into null through its IsNil check.
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            // startOffset is kept so the return value is the length of this message alone,
            // wherever in the buffer writing began.
            var startOffset = offset;
            // The count 3 must equal the number of key/value pairs written below, because a reader
            // consumes exactly that many pairs. The fixmap form holds at most 15 entries, enough
            // for every formatter here; the largest writes 9.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            // Each pair is the pre-encoded key copied raw, then the value written by its
            // formatter. Pair order here sets the order on the wire, but Deserialize does not
            // depend on it.
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // GetFormatterWithVerify throws when the resolver has no formatter for the type rather
            // than returning null, so a missing registration shows up at the first call that needs
            // it.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::SocktProtocol.WcNpcControl.CreateNPC>>().Serialize(ref bytes, offset, value.create_data, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // Example: if each null reference field is written as a one-byte nil, a message with
            // all three fields null takes 1 header byte plus 12+1 for create_data, 4+1 for cmd and
            // 12+1 for worker_area, 32 bytes in all.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one message starting at offset and reports through readSize how many bytes it
        /// took, so the caller can step past it. The map may list keys in any order, may leave some
        /// out, and may carry extra ones.
        /// </summary>
        public global::SocktProtocol.WcNpcControl.AgreeCreateNPC Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                // Nil is a single byte, so readSize is 1 and the result is null, mirroring the
                // null branch of Serialize.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // ReadMapHeader expects a map header at offset; length is the number of key/value
            // pairs that follow. With zero pairs the loop does not run, and the result has every
            // member at its default.
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Values are gathered in locals and copied into the new object only after the loop, so
            // a key that never appears leaves its default, null for all three here.
            System.Collections.Generic.List<global::SocktProtocol.WcNpcControl.CreateNPC> __create_data__ = default(System.Collections.Generic.List<global::SocktProtocol.WcNpcControl.CreateNPC>);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            // The loop's increment adds readSize after every pair, so each branch must leave
            // readSize equal to the size of the value it read. The key's own size is added inside
            // the body before the value is read.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // ReadStringSegment expects the key to be a MessagePack string and returns a view
                // of its bytes inside the buffer; the key bytes are not copied.
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // Unknown keys are tolerated: ReadNextBlock measures the whole value that follows,
                // including anything nested in it, and continue hands that size to the loop
                // increment, so the value is skipped and the next key is read.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                // If the same key appears twice, the later value overwrites the earlier one, since
                // each case simply assigns its local.
                switch (key)
                {
                    case 0:
                        __create_data__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::SocktProtocol.WcNpcControl.CreateNPC>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    // No number in ____keyMapping reaches this branch, but it still skips the
                    // value so the offset stays in step if a mapping is added without a matching
                    // case.
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Replaces the size of the last value with the total consumed since startOffset: the
            // header, every key and every value, skipped ones included.
            readSize = offset - startOffset;

            // The result is built with the parameterless constructor and then filled member by
            // member, so AgreeCreateNPC must offer both a public constructor and settable members
            // with these names.
            var ____result = new global::SocktProtocol.WcNpcControl.AgreeCreateNPC();
            ____result.create_data = __create_data__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }


    /// <summary>
    /// Encodes Movement as a four-entry map: npc_id as a plain integer, data as a list of float
    /// arrays, then cmd and worker_area.
    /// </summary>
    public sealed class MovementFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.Movement>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public MovementFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_id", 0 },
                { "data", 1 },
                { "cmd", 2 },
                { "worker_area", 3 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("npc_id"),
                MessagePackBinary.GetEncodedStringBytes("data"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.Movement value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Header count 4 must match the four pairs written below; a field added to Movement
            // needs a new key in both tables, a new pair here, a new case and a new assignment.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // npc_id is an int written directly by WriteInt32, with no resolver lookup and no nil
            // case, so it always takes space on the wire even when it is zero.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.npc_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // data is a List<float[]>; the list and each inner array are encoded by formatters
            // from the resolver, which also decide how a null list or a null inner array is
            // written.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<float[]>>().Serialize(ref bytes, offset, value.data, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::SocktProtocol.WcNpcControl.Movement Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // A missing npc_id key leaves 0 in the result, which cannot be told apart from an
            // npc_id that was sent as 0.
            int __npc_id__ = default(int);
            System.Collections.Generic.List<float[]> __data__ = default(System.Collections.Generic.List<float[]>);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // ReadInt32 expects an integer encoding that fits in 32 bits; the value is
                        // read with MessagePackBinary directly, as on the write side, not through
                        // the resolver.
                        __npc_id__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __data__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<float[]>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            readSize = offset - startOffset;

            // Result members are assigned in the same order as the key table; the order has no
            // effect beyond readability since each local is independent.
            var ____result = new global::SocktProtocol.WcNpcControl.Movement();
            ____result.npc_id = __npc_id__;
            ____result.data = __data__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }


    /// <summary>
    /// Encodes ReviveNPC as a five-entry map; type is a MobileNPCType encoded by the formatter the
    /// resolver supplies, and chunk_pos travels as a string.
    /// </summary>
    public sealed class ReviveNPCFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.ReviveNPC>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public ReviveNPCFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_id", 0 },
                { "type", 1 },
                { "chunk_pos", 2 },
                { "cmd", 3 },
                { "worker_area", 4 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("npc_id"),
                MessagePackBinary.GetEncodedStringBytes("type"),
                MessagePackBinary.GetEncodedStringBytes("chunk_pos"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.ReviveNPC value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Five pairs follow, in the order npc_id, type, chunk_pos, cmd, worker_area.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.npc_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            // Because type goes through the resolver, its form on the wire is set by the resolver
            // setup, not by this class, so the sending and the receiving side must use resolvers
            // that agree on it.
            offset += formatterResolver.GetFormatterWithVerify<global::IxreDex.MobileNPCType>().Serialize(ref bytes, offset, value.type, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.chunk_pos, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::SocktProtocol.WcNpcControl.ReviveNPC Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            int __npc_id__ = default(int);
            // A missing type key leaves default(MobileNPCType) in the result.
            global::IxreDex.MobileNPCType __type__ = default(global::IxreDex.MobileNPCType);
            string __chunk_pos__ = default(string);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __npc_id__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __type__ = formatterResolver.GetFormatterWithVerify<global::IxreDex.MobileNPCType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        // chunk_pos and cmd share the string formatter but have different keys, so
                        // their values cannot be swapped even though both are strings.
                        __chunk_pos__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // The total counts every pair read, including pairs whose keys were unknown and
            // skipped.
            readSize = offset - startOffset;

            var ____result = new global::SocktProtocol.WcNpcControl.ReviveNPC();
            ____result.npc_id = __npc_id__;
            ____result.type = __type__;
            ____result.chunk_pos = __chunk_pos__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }


    /// <summary>
    /// Encodes RequestCancelControlClass as a three-entry map whose first entry, npc_ids, is a
    /// List&lt;int&gt; rather than the single npc_id carried by the other messages here.
    /// </summary>
    public sealed class RequestCancelControlClassFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.RequestCancelControlClass>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public RequestCancelControlClassFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_ids", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("npc_ids"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.RequestCancelControlClass value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Three pairs: npc_ids, cmd and worker_area.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            // npc_ids goes through the resolver's List<int> formatter, which writes the element
            // count and then each value, so an empty list and a null list produce different bytes.
            offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Serialize(ref bytes, offset, value.npc_ids, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::SocktProtocol.WcNpcControl.RequestCancelControlClass Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // A missing npc_ids key leaves null here, not an empty list, so code reading the
            // result has to allow for null.
            System.Collections.Generic.List<int> __npc_ids__ = default(System.Collections.Generic.List<int>);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // The list formatter reads the element count from the stream and reports
                        // the full size of the array through readSize.
                        __npc_ids__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<int>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            readSize = offset - startOffset;

            var ____result = new global::SocktProtocol.WcNpcControl.RequestCancelControlClass();
            ____result.npc_ids = __npc_ids__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }


    /// <summary>
    /// Encodes RequestNPCInfo as a three-entry map of npc_id, cmd and worker_area.
    /// ReceiveANpcControlClassFormatter uses the same keys, order and value types, and the map
    /// carries no type marker, so which message a buffer holds must be known from context.
    /// </summary>
    public sealed class RequestNPCInfoFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.RequestNPCInfo>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public RequestNPCInfoFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_id", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("npc_id"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.RequestNPCInfo value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Three pairs: the int npc_id, then cmd and worker_area through the resolver.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.npc_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::SocktProtocol.WcNpcControl.RequestNPCInfo Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // npc_id starts at 0 and stays 0 if the key is absent.
            int __npc_id__ = default(int);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // Same int decoding as the other npc_id readers in this namespace.
                        __npc_id__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Total bytes consumed by this message, for the caller to advance past it.
            readSize = offset - startOffset;

            var ____result = new global::SocktProtocol.WcNpcControl.RequestNPCInfo();
            ____result.npc_id = __npc_id__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }


    /// <summary>
    /// Encodes GetNPCInfo as a nine-entry map, the largest here, mixing two ints (npc_id, hp),
    /// three floats (cx, cy, cz), two strings (chunk_pos, cmd), a MobileNPCType and an int array.
    /// </summary>
    public sealed class GetNPCInfoFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.GetNPCInfo>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public GetNPCInfoFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_id", 0 },
                { "type", 1 },
                { "chunk_pos", 2 },
                { "cx", 3 },
                { "cy", 4 },
                { "cz", 5 },
                { "hp", 6 },
                { "cmd", 7 },
                { "worker_area", 8 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("npc_id"),
                MessagePackBinary.GetEncodedStringBytes("type"),
                MessagePackBinary.GetEncodedStringBytes("chunk_pos"),
                MessagePackBinary.GetEncodedStringBytes("cx"),
                MessagePackBinary.GetEncodedStringBytes("cy"),
                MessagePackBinary.GetEncodedStringBytes("cz"),
                MessagePackBinary.GetEncodedStringBytes("hp"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.GetNPCInfo value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Nine pairs, still inside the 15-entry fixmap limit; adding more than six further
            // fields would exceed it and the header would need a different writer.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 9);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.npc_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<global::IxreDex.MobileNPCType>().Serialize(ref bytes, offset, value.type, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.chunk_pos, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[3]);
            // WriteSingle stores cx as a 32-bit float, one marker byte and four data bytes, so cx,
            // cy and cz take five bytes each whatever their values.
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.cx);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[4]);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.cy);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[5]);
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.cz);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[6]);
            // hp is an int written directly, like npc_id, with no nil case.
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.hp);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[7]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[8]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::SocktProtocol.WcNpcControl.GetNPCInfo Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Every value-type local (npc_id, cx, cy, cz, hp) starts at 0 and keeps it if its key
            // is absent; the reference-type locals start at null.
            int __npc_id__ = default(int);
            global::IxreDex.MobileNPCType __type__ = default(global::IxreDex.MobileNPCType);
            string __chunk_pos__ = default(string);
            float __cx__ = default(float);
            float __cy__ = default(float);
            float __cz__ = default(float);
            int __hp__ = default(int);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        __npc_id__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __type__ = formatterResolver.GetFormatterWithVerify<global::IxreDex.MobileNPCType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __chunk_pos__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        // ReadSingle reads cx back; the same call handles cy and cz in the next
                        // two cases, each reporting its own size through readSize.
                        __cx__ = MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                        break;
                    case 4:
                        __cy__ = MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                        break;
                    case 5:
                        __cz__ = MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                        break;
                    case 6:
                        // hp is read like npc_id, as a 32-bit integer.
                        __hp__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 8:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // Covers the header and all nine pairs, plus any skipped unknown pairs.
            readSize = offset - startOffset;

            // Nine members are copied from the locals; a key added to the tables also needs a line
            // here, or its value is read and then dropped.
            var ____result = new global::SocktProtocol.WcNpcControl.GetNPCInfo();
            ____result.npc_id = __npc_id__;
            ____result.type = __type__;
            ____result.chunk_pos = __chunk_pos__;
            ____result.cx = __cx__;
            ____result.cy = __cy__;
            ____result.cz = __cz__;
            ____result.hp = __hp__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }


    /// <summary>
    /// Encodes ReceiveANpcControlClass as a three-entry map of npc_id, cmd and worker_area, the
    /// same layout as RequestNPCInfo, so identical values give identical bytes for both types.
    /// </summary>
    public sealed class ReceiveANpcControlClassFormatter : IMessagePackFormatter<global::SocktProtocol.WcNpcControl.ReceiveANpcControlClass>
    {
        readonly MessagePack.Internal.AutomataDictionary ____keyMapping;
        readonly byte[][] ____stringByteKeys;

        public ReceiveANpcControlClassFormatter()
        {
            this.____keyMapping = new MessagePack.Internal.AutomataDictionary()
            {
                { "npc_id", 0 },
                { "cmd", 1 },
                { "worker_area", 2 }
            };

            this.____stringByteKeys = new byte[][]
            {
                MessagePackBinary.GetEncodedStringBytes("npc_id"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::SocktProtocol.WcNpcControl.ReceiveANpcControlClass value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            var startOffset = offset;
            // Three pairs, npc_id first.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.npc_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, ____stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::SocktProtocol.WcNpcControl.ReceiveANpcControlClass Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Defaults stand in for any key the map leaves out: 0 for npc_id, null for cmd and
            // worker_area.
            int __npc_id__ = default(int);
            string __cmd__ = default(string);
            int[] __worker_area__ = default(int[]);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }

                switch (key)
                {
                    case 0:
                        // npc_id is read directly as a 32-bit integer, matching WriteInt32 in
                        // Serialize.
                        __npc_id__ = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 2:
                        __worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize becomes the full length of this message, so a caller reading a sequence can
            // continue right after it.
            readSize = offset - startOffset;

            // The object is created only once the whole map has been read.
            var ____result = new global::SocktProtocol.WcNpcControl.ReceiveANpcControlClass();
            ____result.npc_id = __npc_id__;
            ____result.cmd = __cmd__;
            ____result.worker_area = __worker_area__;
            return ____result;
        }
    }

}
