/*
 * Converts each supply message to and from a MessagePack map keyed by field name. Each constructor
 * encodes the key strings once and builds a lookup that turns incoming key bytes into a switch
 * index in the same order. Serialize writes a fixed-size map in that order and returns the byte
 * count. Deserialize accepts the keys in any order, skips unknown ones, and reports through
 * readSize how many bytes it consumed, so callers can move on to the next value. List and array
 * fields are delegated to formatterResolver, which must resolve CTFSupplyConfig and
 * CTFApplyCommand for the two list-carrying messages to work.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Internal;

namespace MessagePack.Formatters.CTFGameSpace
{
    /// <summary>
    /// Handles the two-entry request map, with cmd first and worker_area second.
    /// </summary>
    public sealed class CTFGetSupplyConfigFormatter : IMessagePackFormatter<global::CTFGameSpace.CTFGetSupplyConfig>
    {
        /// <summary>
        /// Maps key bytes to indexes. The values must match the switch cases in Deserialize and the
        /// positions in stringByteKeys; renumbering one without the others routes values into the
        /// wrong fields.
        /// </summary>
        private readonly AutomataDictionary keyMapping;
        /// <summary>
        /// Each entry already includes its MessagePack string header. For example, "worker_area" is
        /// 11 characters, so its entry is a one-byte fixstr header plus 11 bytes, 12 in all, and
        /// WriteRaw copies it without re-encoding on each call.
        /// </summary>
        private readonly byte[][] stringByteKeys;

        public CTFGetSupplyConfigFormatter()
        {
            keyMapping = new AutomataDictionary
            {
                { "cmd", 0 },
                { "worker_area", 1 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };
        }

        /// <summary>
        /// Returns the number of bytes written, not the new offset. For example, with cmd and
        /// worker_area both null, it writes 1 map-header byte + 4 for "cmd" + 1 nil + 12 for
        /// "worker_area" + 1 nil, 19 bytes in all.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.CTFGetSupplyConfig value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                // Writes the one-byte nil marker and returns 1, which matches the readSize = 1
                // reported when Deserialize meets nil.
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // A fixmap header stores the entry count in a single byte, which holds at most 15. The
            // count here must equal the key/value pairs written below, or a reader will pair keys
            // and values wrongly.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 2);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            // A null cmd is written as nil by the string formatter, so it round-trips as null
            // rather than as the CmdDefine default.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            // The buffer can be replaced through ref while writing, so the length is taken from
            // offsets rather than from the array.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads the map in whatever key order it arrives. If a key repeats, the later value
        /// overwrites the earlier one. Absent keys leave their local at null.
        /// </summary>
        public global::CTFGameSpace.CTFGetSupplyConfig Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            // Unlike the writer, the reader also accepts the larger map16 and map32 headers.
            // length is the number of key/value pairs, not bytes.
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            string cmd = null;
            int[] workerArea = null;

            for (int index = 0; index < length; index++)
            {
                // Reads the key as a view into bytes without allocating a string, so lookup
                // compares raw UTF-8 bytes.
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // Skips the whole value of an unknown key, including any nested content, so
                    // offset lands on the next key and extra fields from a peer do no harm.
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            workerArea = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        // No mapped index falls here, since every value in keyMapping has its own
                        // case. The skip keeps the offset aligned if the mapping and the switch
                        // ever diverge.
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                // Every branch above sets readSize to the size of the value it consumed, and this
                // single step advances past it. A new case that forgets to set readSize would
                // leave the offset on the previous value's bytes.
                offset += readSize;
            }

            // The total reported covers the map header, every key and every value, so the caller's
            // offset moves past the whole message.
            readSize = offset - startOffset;
            // Setting cmd explicitly overrides the field initializer, so a message received
            // without a "cmd" key yields null, not the CmdDefine constant.
            return new global::CTFGameSpace.CTFGetSupplyConfig
            {
                cmd = cmd,
                worker_area = workerArea,
            };
        }
    }

    /// <summary>
    /// Handles one supply configuration entry as an eight-entry map. It has no cmd or worker_area
    /// because it is only written and read inside CTFSupplyData's list.
    /// </summary>
    public sealed class CTFSupplyConfigFormatter : IMessagePackFormatter<global::CTFGameSpace.CTFSupplyConfig>
    {
        private readonly AutomataDictionary keyMapping;
        private readonly byte[][] stringByteKeys;

        public CTFSupplyConfigFormatter()
        {
            // The eight indexes here, the eight encoded keys below, the header count of 8 and
            // cases 0 to 7 must stay in step.
            keyMapping = new AutomataDictionary
            {
                { "id", 0 },
                { "name", 1 },
                { "description", 2 },
                { "type", 3 },
                { "extra", 4 },
                { "life_time", 5 },
                { "interval_time", 6 },
                { "time", 7 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("id"),
                MessagePackBinary.GetEncodedStringBytes("name"),
                MessagePackBinary.GetEncodedStringBytes("description"),
                MessagePackBinary.GetEncodedStringBytes("type"),
                MessagePackBinary.GetEncodedStringBytes("extra"),
                MessagePackBinary.GetEncodedStringBytes("life_time"),
                MessagePackBinary.GetEncodedStringBytes("interval_time"),
                MessagePackBinary.GetEncodedStringBytes("time"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.CTFSupplyConfig value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The count of 8 matches the eight key/value pairs written below.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 8);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.name, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.description, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[3]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.type);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[4]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.extra);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[5]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.life_time);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[6]);
            // interval_time is the only float field and is written as a 32-bit float.
            offset += MessagePackBinary.WriteSingle(ref bytes, offset, value.interval_time);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[7]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.time);
            return offset - startOffset;
        }

        public global::CTFGameSpace.CTFSupplyConfig Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Absent keys leave these defaults, so a missing number cannot be told apart from an
            // explicit zero, and a missing name or description stays null.
            int id = 0;
            string name = null;
            string description = null;
            int type = 0;
            int extra = 0;
            int lifeTime = 0;
            float intervalTime = 0f;
            int time = 0;

            for (int index = 0; index < length; index++)
            {
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // The integer is read directly from the buffer rather than through the
                            // resolver, and readSize is set for the advance after the switch.
                            id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 1:
                            name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            description = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 3:
                            type = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 4:
                            extra = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 5:
                            lifeTime = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 6:
                            // The float is read with its own reader, matching the WriteSingle used
                            // on the way out.
                            intervalTime = MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                            break;
                        case 7:
                            time = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::CTFGameSpace.CTFSupplyConfig
            {
                id = id,
                name = name,
                description = description,
                type = type,
                extra = extra,
                life_time = lifeTime,
                interval_time = intervalTime,
                time = time,
            };
        }
    }

    /// <summary>
    /// Handles the configuration list push, a three-entry map whose list is written element by
    /// element through the resolver.
    /// </summary>
    public sealed class CTFSupplyDataFormatter : IMessagePackFormatter<global::CTFGameSpace.CTFSupplyData>
    {
        private readonly AutomataDictionary keyMapping;
        private readonly byte[][] stringByteKeys;

        public CTFSupplyDataFormatter()
        {
            keyMapping = new AutomataDictionary
            {
                { "list", 0 },
                { "cmd", 1 },
                { "worker_area", 2 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("list"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.CTFSupplyData value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            // The resolver's List formatter writes an array header and then calls the
            // CTFSupplyConfig formatter for each element. A null list is written as nil.
            offset += formatterResolver.GetFormatterWithVerify<List<global::CTFGameSpace.CTFSupplyConfig>>().Serialize(ref bytes, offset, value.list, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::CTFGameSpace.CTFSupplyData Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            List<global::CTFGameSpace.CTFSupplyConfig> list = null;
            string cmd = null;
            int[] workerArea = null;

            for (int index = 0; index < length; index++)
            {
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // The list's readSize covers the array header and every nested element
                            // map, so one advance after the switch skips the whole list.
                            list = formatterResolver.GetFormatterWithVerify<List<global::CTFGameSpace.CTFSupplyConfig>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            workerArea = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                offset += readSize;
            }

            readSize = offset - startOffset;
            // An absent or nil list leaves list null, not an empty list, so readers of
            // CTFSupplyData must handle null.
            return new global::CTFGameSpace.CTFSupplyData
            {
                list = list,
                cmd = cmd,
                worker_area = workerArea,
            };
        }
    }

    /// <summary>
    /// Handles one command-supply application. It writes three keys, the computed Faction plus
    /// user_id and faction, but restores only the two plain fields.
    /// </summary>
    public sealed class CTFApplyCommandFormatter : IMessagePackFormatter<global::CTFGameSpace.CTFApplyCommand>
    {
        private readonly AutomataDictionary keyMapping;
        private readonly byte[][] stringByteKeys;

        public CTFApplyCommandFormatter()
        {
            // "Faction" and "faction" are separate entries because key matching compares bytes
            // exactly, case included.
            keyMapping = new AutomataDictionary
            {
                { "Faction", 0 },
                { "user_id", 1 },
                { "faction", 2 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("Faction"),
                MessagePackBinary.GetEncodedStringBytes("user_id"),
                MessagePackBinary.GetEncodedStringBytes("faction"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.CTFApplyCommand value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            // Faction is derived from faction, so the same number goes out twice: once through the
            // resolver's FactionType formatter, and once as a raw integer under "faction".
            offset += formatterResolver.GetFormatterWithVerify<global::CTFGameSpace.FactionType>().Serialize(ref bytes, offset, value.Faction, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.user_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[2]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.faction);
            return offset - startOffset;
        }

        public global::CTFGameSpace.CTFApplyCommand Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            int userId = 0;
            int faction = 0;

            for (int index = 0; index < length; index++)
            {
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // The value is read only to find its size and then dropped, because
                            // Faction has no setter. A peer that sends only "Faction" produces an
                            // object whose faction stays 0.
                            formatterResolver.GetFormatterWithVerify<global::CTFGameSpace.FactionType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            userId = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 2:
                            faction = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                offset += readSize;
            }

            readSize = offset - startOffset;
            // Only user_id and faction are assigned, and Faction then reflects faction as read
            // from the "faction" key.
            return new global::CTFGameSpace.CTFApplyCommand
            {
                user_id = userId,
                faction = faction,
            };
        }
    }

    /// <summary>
    /// Handles the application list reply. It has the same three-key layout as
    /// CTFSupplyDataFormatter, with CTFApplyCommand elements instead.
    /// </summary>
    public sealed class CTFGetApplyCommandFormatter : IMessagePackFormatter<global::CTFGameSpace.CTFGetApplyCommand>
    {
        private readonly AutomataDictionary keyMapping;
        private readonly byte[][] stringByteKeys;

        public CTFGetApplyCommandFormatter()
        {
            keyMapping = new AutomataDictionary
            {
                { "list", 0 },
                { "cmd", 1 },
                { "worker_area", 2 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("list"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.CTFGetApplyCommand value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            // Each element passes through the CTFApplyCommand formatter, so every entry in the
            // list carries both "Faction" and "faction".
            offset += formatterResolver.GetFormatterWithVerify<List<global::CTFGameSpace.CTFApplyCommand>>().Serialize(ref bytes, offset, value.list, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[2]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::CTFGameSpace.CTFGetApplyCommand Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            List<global::CTFGameSpace.CTFApplyCommand> list = null;
            string cmd = null;
            int[] workerArea = null;

            for (int index = 0; index < length; index++)
            {
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // As with the configuration list, one readSize covers the whole array.
                            // Entries whose "faction" key is missing come back with faction 0.
                            list = formatterResolver.GetFormatterWithVerify<List<global::CTFGameSpace.CTFApplyCommand>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 2:
                            workerArea = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                offset += readSize;
            }

            readSize = offset - startOffset;
            return new global::CTFGameSpace.CTFGetApplyCommand
            {
                list = list,
                cmd = cmd,
                worker_area = workerArea,
            };
        }
    }

    /// <summary>
    /// Handles the commander drop message, the largest map here at 13 entries, mixing integers,
    /// strings, a float list and the computed Faction.
    /// </summary>
    public sealed class CTFCommanderSupplyFormatter : IMessagePackFormatter<global::CTFGameSpace.CTFCommanderSupply>
    {
        private readonly AutomataDictionary keyMapping;
        private readonly byte[][] stringByteKeys;

        public CTFCommanderSupplyFormatter()
        {
            // Indexes 0 to 12 follow the serialization order and must stay aligned with
            // stringByteKeys and the switch cases. Inserting a key in the middle shifts every
            // later index.
            keyMapping = new AutomataDictionary
            {
                { "Faction", 0 },
                { "id", 1 },
                { "room_id", 2 },
                { "number", 3 },
                { "name", 4 },
                { "description", 5 },
                { "type", 6 },
                { "extra", 7 },
                { "life_time", 8 },
                { "faction", 9 },
                { "position", 10 },
                { "cmd", 11 },
                { "worker_area", 12 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("Faction"),
                MessagePackBinary.GetEncodedStringBytes("id"),
                MessagePackBinary.GetEncodedStringBytes("room_id"),
                MessagePackBinary.GetEncodedStringBytes("number"),
                MessagePackBinary.GetEncodedStringBytes("name"),
                MessagePackBinary.GetEncodedStringBytes("description"),
                MessagePackBinary.GetEncodedStringBytes("type"),
                MessagePackBinary.GetEncodedStringBytes("extra"),
                MessagePackBinary.GetEncodedStringBytes("life_time"),
                MessagePackBinary.GetEncodedStringBytes("faction"),
                MessagePackBinary.GetEncodedStringBytes("position"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.CTFCommanderSupply value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // 13 is within the 15 a fixmap header can hold. Two more keys would exceed it, and
            // then this header call would no longer fit.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 13);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            // The derived Faction is written first, before the raw faction at index 9, so a
            // receiver that reads both sees the same number under two keys.
            offset += formatterResolver.GetFormatterWithVerify<global::CTFGameSpace.FactionType>().Serialize(ref bytes, offset, value.Faction, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[2]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.room_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[3]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.number);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.name, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[5]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.description, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[6]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.type);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[7]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.extra);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[8]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.life_time);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[9]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.faction);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[10]);
            // position goes through the resolver's List<float> formatter as an array. Its length
            // is not checked here, and a null list is written as nil.
            offset += formatterResolver.GetFormatterWithVerify<List<float>>().Serialize(ref bytes, offset, value.position, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[11]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[12]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::CTFGameSpace.CTFCommanderSupply Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Defaults for absent keys: integers 0, strings and lists null. A message without
            // "position" deserializes with a null position.
            int id = 0;
            int roomId = 0;
            int number = 0;
            string name = null;
            string description = null;
            int type = 0;
            int extra = 0;
            int lifeTime = 0;
            int faction = 0;
            List<float> position = null;
            string cmd = null;
            int[] workerArea = null;

            for (int index = 0; index < length; index++)
            {
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            // The value is skipped, since Faction has no setter. faction, restored
                            // in case 9, is what later determines Faction.
                            formatterResolver.GetFormatterWithVerify<global::CTFGameSpace.FactionType>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 1:
                            id = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 2:
                            roomId = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 3:
                            number = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 4:
                            name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 5:
                            description = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 6:
                            type = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 7:
                            extra = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 8:
                            lifeTime = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 9:
                            faction = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 10:
                            // The list is rebuilt from the array with the length that was sent. A
                            // nil on the wire gives null.
                            position = formatterResolver.GetFormatterWithVerify<List<float>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 11:
                            cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 12:
                            workerArea = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                offset += readSize;
            }

            readSize = offset - startOffset;
            // Every field except the computed Faction is assigned. cmd is set even when absent,
            // which replaces the SUPPLY_COMMANDER_SUPPLY default with null.
            return new global::CTFGameSpace.CTFCommanderSupply
            {
                id = id,
                room_id = roomId,
                number = number,
                name = name,
                description = description,
                type = type,
                extra = extra,
                life_time = lifeTime,
                faction = faction,
                position = position,
                cmd = cmd,
                worker_area = workerArea,
            };
        }
    }

    /// <summary>
    /// Handles the buff message, a five-entry map of three integers plus cmd and worker_area.
    /// </summary>
    public sealed class AddSupplyBuffFormatter : IMessagePackFormatter<global::CTFGameSpace.AddSupplyBuff>
    {
        private readonly AutomataDictionary keyMapping;
        private readonly byte[][] stringByteKeys;

        public AddSupplyBuffFormatter()
        {
            keyMapping = new AutomataDictionary
            {
                { "buff_id", 0 },
                { "room_id", 1 },
                { "number", 2 },
                { "cmd", 3 },
                { "worker_area", 4 },
            };
            stringByteKeys = new[]
            {
                MessagePackBinary.GetEncodedStringBytes("buff_id"),
                MessagePackBinary.GetEncodedStringBytes("room_id"),
                MessagePackBinary.GetEncodedStringBytes("number"),
                MessagePackBinary.GetEncodedStringBytes("cmd"),
                MessagePackBinary.GetEncodedStringBytes("worker_area"),
            };
        }

        public int Serialize(ref byte[] bytes, int offset, global::CTFGameSpace.AddSupplyBuff value, IFormatterResolver formatterResolver)
        {
            if (value == null)
            {
                return MessagePackBinary.WriteNil(ref bytes, offset);
            }

            int startOffset = offset;
            // The count of 5 must match the five key/value pairs written below.
            offset += MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 5);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[0]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.buff_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[1]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.room_id);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[2]);
            offset += MessagePackBinary.WriteInt32(ref bytes, offset, value.number);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);
            offset += MessagePackBinary.WriteRaw(ref bytes, offset, stringByteKeys[4]);
            offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);
            return offset - startOffset;
        }

        public global::CTFGameSpace.AddSupplyBuff Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            if (MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            int startOffset = offset;
            int length = MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            int buffId = 0;
            int roomId = 0;
            int number = 0;
            string cmd = null;
            int[] workerArea = null;

            // Same loop as the other formatters: unknown keys are skipped whole, and each case
            // sets readSize before the shared advance.
            for (int index = 0; index < length; index++)
            {
                ArraySegment<byte> stringKey = MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;

                int key;
                if (!keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                }
                else
                {
                    switch (key)
                    {
                        case 0:
                            buffId = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 1:
                            roomId = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 2:
                            number = MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                            break;
                        case 3:
                            cmd = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        case 4:
                            workerArea = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
                            break;
                        default:
                            readSize = MessagePackBinary.ReadNextBlock(bytes, offset);
                            break;
                    }
                }

                offset += readSize;
            }

            readSize = offset - startOffset;
            // As elsewhere, a missing key gives 0 or null, and cmd is null rather than the
            // ADD_SUPPLY_BUFF default when the key is absent.
            return new global::CTFGameSpace.AddSupplyBuff
            {
                buff_id = buffId,
                room_id = roomId,
                number = number,
                cmd = cmd,
                worker_area = workerArea,
            };
        }
    }
}
