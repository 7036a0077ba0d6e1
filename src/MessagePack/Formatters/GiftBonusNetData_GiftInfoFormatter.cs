/*
 * Converts GiftBonusNetData.GiftInfo to and from a MessagePack map keyed by field names, in the
 * same way as the other formatters here. The constructor builds a key-to-index lookup and a
 * matching array of pre-encoded key bytes, covering 18 names. Serialize writes 18 pairs in index
 * order and uses the resolver's string formatter for the string members. Deserialize reads pairs
 * in any order into locals, skips keys it does not recognise, and then builds a new GiftInfo from
 * the locals after the loop.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable CS1591
#pragma warning disable SA1312 // invalid variable name
namespace MessagePack.Formatters
{
    public sealed class GiftBonusNetData_GiftInfoFormatter : IMessagePackFormatter<GiftBonusNetData.GiftInfo>
    {
        /// <summary>
        /// Maps key bytes to switch indexes 0 to 17. The order must match ____stringByteKeys and
        /// the case labels in Deserialize.
        /// </summary>
        private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
        /// <summary>
        /// Holds pre-encoded key strings. Serialize indexes into this array with constants, so
        /// reordering the names in the constructor changes which key goes with which value.
        /// </summary>
        private readonly byte[][] ____stringByteKeys;
        public GiftBonusNetData_GiftInfoFormatter()
        {
            // Keys are matched exactly as bytes, so "CanTrade", "isUse" and "isNew" must keep
            // their current casing to match incoming data.
            this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary(){{"CanTrade", 0}, {"id", 1}, {"name", 2}, {"parent_name", 3}, {"gifts_type", 4}, {"child_id", 5}, {"parent_id", 6}, {"get_time", 7}, {"type", 8}, {"message", 9}, {"item_id", 10}, {"amount", 11}, {"slot_id", 12}, {"isUse", 13}, {"price", 14}, {"isNew", 15}, {"unique_id", 16}, {"trade_state", 17}, };
            this.____stringByteKeys = new byte[][]{global::MessagePack.MessagePackBinary.GetEncodedStringBytes("CanTrade"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("name"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("parent_name"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("gifts_type"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("child_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("parent_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("get_time"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("type"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("message"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("item_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("amount"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("slot_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("isUse"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("price"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("isNew"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("unique_id"), global::MessagePack.MessagePackBinary.GetEncodedStringBytes("trade_state"), };
        }

        /// <summary>
        /// Returns the number of bytes written from offset. bytes is passed by ref because the
        /// writers may replace it with a larger array.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, GiftBonusNetData.GiftInfo value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // A null GiftInfo is written as one nil byte instead of a map.
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
            
            var startOffset = offset;
            // 18 entries exceed the 15 a fixmap can hold, so the general WriteMapHeader is used
            // here. It picks the map16 form for this count.
            offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 18);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
            // Boolean members are written as single-byte true/false markers, and Deserialize reads
            // them back with ReadBoolean.
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.CanTrade);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
            // Strings go through the resolver's formatter, which also handles null names.
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.name, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.parent_name, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.gifts_type);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.child_id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.parent_id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.get_time);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.type);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.message, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.item_id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.amount);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.slot_id);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.isUse);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.price);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
            offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.isNew);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.unique_id, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.trade_state);
            // The result is the byte span from startOffset: the header plus all 18 key/value
            // pairs.
            return offset - startOffset;
        }

        /// <summary>
        /// Reads one GiftInfo at offset and sets readSize to the bytes consumed, so an enclosing
        /// list formatter can advance to the next element.
        /// </summary>
        public GiftBonusNetData.GiftInfo Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // A nil marker counts as one byte and yields null.
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset)) { readSize = 1; return null; }
            
            var startOffset = offset;
            // length comes from the data and may differ from 18. Extra pairs are skipped and
            // missing ones keep their defaults.
            var length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
            offset += readSize;

            // Defaults are false, 0 or null, and they remain for any key that does not appear in
            // the input.
            var __CanTrade__ = default(bool);
            var __id__ = default(int);
            var __name__ = default(string);
            var __parent_name__ = default(string);
            var __gifts_type__ = default(int);
            var __child_id__ = default(int);
            var __parent_id__ = default(int);
            var __get_time__ = default(int);
            var __type__ = default(int);
            var __message__ = default(string);
            var __item_id__ = default(string);
            var __amount__ = default(int);
            var __slot_id__ = default(int);
            var __isUse__ = default(bool);
            var __price__ = default(int);
            var __isNew__ = default(bool);
            var __unique_id__ = default(string);
            var __trade_state__ = default(int);

            // The for-increment adds readSize after each value, so every path in the body must
            // leave readSize equal to the size of the value just handled.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                // The key is read as a byte segment without creating a string, and the offset then
                // moves to the value.
                var stringKey = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
                offset += readSize;
                int key;
                // TryGetValueSafe compares the raw key bytes against the lookup built in the
                // constructor.
                if (!____keyMapping.TryGetValueSafe(stringKey, out key))
                {
                    // For an unknown key, ReadNextBlock measures the whole value, even a nested
                    // map or array, so the loop can move past it.
                    readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                    continue;
                }
                // Each case reads with the decoder that matches how Serialize wrote that field,
                // for example ReadInt32 for id and a string formatter for name.
                switch (key)
                {
                    case 0:
                        __CanTrade__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 1:
                        __id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 3:
                        __parent_name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 4:
                        __gifts_type__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 5:
                        __child_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 6:
                        __parent_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 7:
                        __get_time__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 8:
                        __type__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 9:
                        __message__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 10:
                        __item_id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 11:
                        __amount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 12:
                        __slot_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 13:
                        __isUse__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 14:
                        __price__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 15:
                        __isNew__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
                        break;
                    case 16:
                        __unique_id__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 17:
                        __trade_state__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    // This is reached only if the lookup returns an index with no case. The value
                    // is skipped in the same way as an unknown key.
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }

            // readSize becomes the total span of the map, replacing the size of the last value.
            readSize = offset - startOffset;
            
            // The object is built only after all pairs are consumed, so the order of keys in the
            // input does not matter.
            var ____result = new GiftBonusNetData.GiftInfo();
            ____result.id = __id__;
            ____result.name = __name__;
            ____result.parent_name = __parent_name__;
            ____result.gifts_type = __gifts_type__;
            ____result.child_id = __child_id__;
            ____result.parent_id = __parent_id__;
            ____result.get_time = __get_time__;
            ____result.type = __type__;
            ____result.message = __message__;
            ____result.item_id = __item_id__;
            ____result.amount = __amount__;
            ____result.slot_id = __slot_id__;
            ____result.isUse = __isUse__;
            ____result.price = __price__;
            ____result.isNew = __isNew__;
            ____result.unique_id = __unique_id__;
            ____result.trade_state = __trade_state__;
            return ____result;
        }
    }
}
#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
#pragma warning restore SA1312 // invalid variable name
#pragma warning restore CS1591
