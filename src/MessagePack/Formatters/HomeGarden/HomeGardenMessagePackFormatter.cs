/*
 * Converts five HomeGarden message types to and from MessagePack maps whose keys are field-name
 * strings, with one formatter class per type. Each formatter builds two parallel tables in its
 * constructor: pre-encoded key bytes, which Serialize writes in index order, and a key-to-index
 * lookup, which Deserialize uses to pick a switch case. Both methods move an offset through a
 * shared byte array and report how many bytes they covered, so an outer formatter can continue
 * right after them. Strings, lists, enums, int arrays and Vector3 values go through formatters
 * taken from the resolver passed in, so that resolver must supply one for each of those types. All
 * five message types carry cmd and worker_area entries.
 */
using MessagePack;
using System.Collections.Generic;
using UnityEngine;

namespace MessagePack.Formatters.HomeGarden
{
	/// <summary>
	/// Writes and reads the 22-field blueprint record as a string-keyed map. It is the only
	/// formatter here whose entry count is too large for the one-byte map header.
	/// </summary>
	public sealed class GameInstanceHomeGardenBlueprintConfigDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData>
	{

		/// <summary>
		/// Maps the raw UTF-8 bytes of an incoming key to the index used by Deserialize's switch,
		/// so keys are matched without first building a string from them.
		/// </summary>
		private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
		/// <summary>
		/// Holds one pre-encoded MessagePack string per key, built once per formatter instance.
		/// Index i here must name the same field as index i in the lookup table and case i in
		/// Deserialize.
		/// </summary>
		private readonly byte[][] ____stringByteKeys;

		public GameInstanceHomeGardenBlueprintConfigDataFormatter()
		{
			// The numbers are positions, not values written to the wire. Adding a field means a
			// new entry here, the matching entry in the byte-key table, a key/value pair in
			// Serialize with the header count raised, a switch case and a result assignment.
			this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
			{
				{ "id", 0 },
				{ "data1", 1 },
				{ "data", 2 },
				{ "blueprintstate", 3 },
				{ "x", 4 },
				{ "y", 5 },
				{ "z", 6 },
				{ "area_id", 7 },
				{ "foundation_x", 8 },
				{ "foundation_z", 9 },
				{ "foundation_y", 10 },
				{ "name", 11 },
				{ "time", 12 },
				{ "max_x", 13 },
				{ "min_x", 14 },
				{ "max_y", 15 },
				{ "min_y", 16 },
				{ "max_z", 17 },
				{ "min_z", 18 },
				{ "bluePrintCenterPos", 19 },
				{ "cmd", 20 },
				{ "worker_area", 21 }
            };

			// Each entry is a complete MessagePack string, header included. For example, "id"
			// becomes a one-byte fixstr header plus two characters, 3 bytes in all, and
			// "bluePrintCenterPos", 18 characters, becomes 19 bytes.
			this.____stringByteKeys = new byte[][]
			{
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("id"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("data1"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("data"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("blueprintstate"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("x"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("y"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("z"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("area_id"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("foundation_x"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("foundation_z"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("foundation_y"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("name"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("time"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("max_x"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("min_x"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("max_y"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("min_y"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("max_z"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("min_z"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("bluePrintCenterPos"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
		}

		/// <summary>
		/// Returns the number of bytes written starting at offset. The array is passed by ref so
		/// that the write helpers can replace it with a larger one when space runs out, so callers
		/// must use whatever array the reference holds afterwards.
		/// </summary>
		public int Serialize(ref byte[] bytes, int offset, global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData value, global::MessagePack.IFormatterResolver formatterResolver)
		{
			if (value == null)
			{
				// A null object is written as the single nil byte, so the call reports 1 byte and
				// no map follows.
				return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
			}

			// Kept so that the final subtraction gives the full length written, header included.
			int startOffset = offset;
			// The count must equal the number of key/value pairs written below, or a reader will
			// misplace every later value. A one-byte fixmap header only holds counts up to 15, so
			// for 22 entries WriteMapHeader emits the three-byte map16 form instead.
			offset += global::MessagePack.MessagePackBinary.WriteMapHeader(ref bytes, offset, 22);

			// Each field is written as its pre-encoded key, copied byte for byte, followed by its
			// value. The offset grows by both lengths, so the next write lands directly after.
			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
			// WriteInt32 chooses the shortest integer encoding that fits. An id of 5 takes one
			// byte, while 1000 needs a marker plus two bytes.
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.id);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
			// Non-primitive fields are written through formatters fetched from the resolver.
			// GetFormatterWithVerify throws when the resolver has no formatter for the type,
			// instead of returning null.
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.data1, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
			// Each BlueprintItemData element is written by whatever formatter the same resolver
			// supplies for that type.
			offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::MapCopySpace.BlueprintItemData>>().Serialize(ref bytes, offset, value.data, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
			// The lock state also goes through the resolver, so its wire form depends on the enum
			// formatter that resolver provides.
			offset += formatterResolver.GetFormatterWithVerify<global::HomeGarden.BluePrintLockState>().Serialize(ref bytes, offset, value.blueprintstate, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[4]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.x);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[5]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.y);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[6]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.z);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[7]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.area_id);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[8]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.foundation_x);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[9]);
			// foundation_z is written before foundation_y because the tables place it at index 9.
			// Deserialize matches entries by key, so this order has no effect on reading.
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.foundation_z);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[10]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.foundation_y);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[11]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.name, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[12]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.time, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[13]);
			// WriteSingle always uses the 32-bit float form: one marker byte plus four data bytes.
			// Each of these six bounds therefore takes 5 bytes, whatever its value.
			offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.max_x);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[14]);
			offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.min_x);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[15]);
			offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.max_y);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[16]);
			offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.min_y);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[17]);
			offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.max_z);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[18]);
			offset += global::MessagePack.MessagePackBinary.WriteSingle(ref bytes, offset, value.min_z);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[19]);
			// Needs a resolver that has a UnityEngine.Vector3 formatter. Without one this call
			// throws, and the buffer is left holding a partly written map.
			offset += formatterResolver.GetFormatterWithVerify<UnityEngine.Vector3>().Serialize(ref bytes, offset, value.bluePrintCenterPos, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[20]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[21]);
			offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);

			// The result covers the header and all 22 pairs. Callers add it to their own offset to
			// keep writing after this object.
			return offset - startOffset;
		}

		/// <summary>
		/// Reads one map starting at offset and reports through readSize how many bytes it covered.
		/// A caller reading a list or an outer map uses that count to step past this value.
		/// </summary>
		public global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
		{
			// A leading nil byte means a null object was written. Nil is one byte long, hence
			// readSize 1.
			if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
			{
				readSize = 1;
				return null;
			}

			int startOffset = offset;
			// ReadMapHeader accepts both the fixmap and the map16 header forms. The result is the
			// number of entries, not a byte count.
			int length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
			offset += readSize;

			// Every local starts at its type default. A field whose key is missing from the input
			// therefore ends up as 0, 0f, null, the enum's zero value or a zero vector.
			var __id__ = default(int);
			var __data1__ = default(string);
			var __data__ = default(List<global::MapCopySpace.BlueprintItemData>);
			var __blueprintstate__ = default(global::HomeGarden.BluePrintLockState);
			var __x__ = default(int);
			var __y__ = default(int);
			var __z__ = default(int);
			var __area_id__ = default(int);
			var __foundation_x__ = default(int);
			var __foundation_z__ = default(int);
			var __foundation_y__ = default(int);
			var __name__ = default(string);
			var __time__ = default(string);
			var __max_x__ = default(float);
			var __min_x__ = default(float);
			var __max_y__ = default(float);
			var __min_y__ = default(float);
			var __max_z__ = default(float);
			var __min_z__ = default(float);
			var __bluePrintCenterPos__ = default(UnityEngine.Vector3);
			var __cmd__ = default(string);
			var __worker_area__ = default(int[]);

			// Entries are matched by key, not by position, so they may arrive in any order. If a
			// key appears twice, the later value overwrites the earlier one.
			for (int i = 0; i < length; i++)
			{
				// The key is read as a slice of the input bytes, and it must be a MessagePack
				// string. Only string-keyed maps are handled here.
				var key = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
				offset += readSize;
				int id;
				// A key that is not in the table is not an error. ReadNextBlock returns the
				// encoded length of the value that follows it, so the loop skips that value whole,
				// including any nested maps or arrays.
				if (!____keyMapping.TryGetValueSafe(key, out id))
				{
					readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
				}
				else
				{
					switch (id)
					{
						case 0:
							// ReadInt32 accepts any MessagePack integer whose value fits in an
							// int, whichever width the writer chose.
							__id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 1:
							__data1__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 2:
							__data__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::MapCopySpace.BlueprintItemData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 3:
							__blueprintstate__ = formatterResolver.GetFormatterWithVerify<global::HomeGarden.BluePrintLockState>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 4:
							__x__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 5:
							__y__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 6:
							__z__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 7:
							__area_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 8:
							__foundation_x__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 9:
							__foundation_z__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 10:
							__foundation_y__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 11:
							__name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 12:
							__time__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 13:
							// Each bound is read on its own; nothing here checks that a min is at
							// most its max.
							__max_x__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
							break;
						case 14:
							__min_x__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
							break;
						case 15:
							__max_y__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
							break;
						case 16:
							__min_y__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
							break;
						case 17:
							__max_z__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
							break;
						case 18:
							__min_z__ = global::MessagePack.MessagePackBinary.ReadSingle(bytes, offset, out readSize);
							break;
						case 19:
							// This read also needs a Vector3 formatter in the resolver, the same
							// one Serialize uses.
							__bluePrintCenterPos__ = formatterResolver.GetFormatterWithVerify<UnityEngine.Vector3>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 20:
							__cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 21:
							__worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						default:
							readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
							break;
					}
				}

				// Every branch above sets readSize to the length of the value it just handled.
				// This single advance therefore moves past the value on whichever path was taken.
				// If a branch left readSize unchanged, it would still hold the key's length and
				// every later read would start at the wrong byte.
				offset += readSize;
			}

			// The reported size spans the header, all keys and all values. For example, an empty
			// map, which is just the header byte 0x80, gives readSize 1 and an object holding only
			// defaults.
			readSize = offset - startOffset;

			// The object is built only after the whole map has been read, using its parameterless
			// constructor. Every field is then assigned from the locals, so any starting value the
			// constructor sets is replaced, by the type default when the key was absent.
			var ____result = new global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData();
			____result.id = __id__;
			____result.data1 = __data1__;
			____result.data = __data__;
			____result.blueprintstate = __blueprintstate__;
			____result.x = __x__;
			____result.y = __y__;
			____result.z = __z__;
			____result.area_id = __area_id__;
			____result.foundation_x = __foundation_x__;
			____result.foundation_z = __foundation_z__;
			____result.foundation_y = __foundation_y__;
			____result.name = __name__;
			____result.time = __time__;
			____result.max_x = __max_x__;
			____result.min_x = __min_x__;
			____result.max_y = __max_y__;
			____result.min_y = __min_y__;
			____result.max_z = __max_z__;
			____result.min_z = __min_z__;
			____result.bluePrintCenterPos = __bluePrintCenterPos__;
			____result.cmd = __cmd__;
			____result.worker_area = __worker_area__;
			return ____result;
		}
	}


	/// <summary>
	/// Applies the same map scheme to a wrapper holding a list of blueprint records plus cmd and
	/// worker_area. Three entries fit in the one-byte map header.
	/// </summary>
	public sealed class GameInstanceHomeGardenAreaBlueprintDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::HomeGarden.GameInstanceHomeGardenAreaBlueprintData>
	{

		private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
		private readonly byte[][] ____stringByteKeys;

		public GameInstanceHomeGardenAreaBlueprintDataFormatter()
		{
			this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
			{
				{ "data", 0 },
				{ "cmd", 1 },
				{ "worker_area", 2 }
            };

			// Same order as the lookup table: data, then cmd, then worker_area.
			this.____stringByteKeys = new byte[][]
			{
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("data"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
		}

		public int Serialize(ref byte[] bytes, int offset, global::HomeGarden.GameInstanceHomeGardenAreaBlueprintData value, global::MessagePack.IFormatterResolver formatterResolver)
		{
			if (value == null)
			{
				return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
			}

			int startOffset = offset;
			// With three entries the one-byte fixmap header is enough: 0x80 plus the count, giving
			// 0x83 here. This helper writes that byte without checking the count, so it must stay
			// at 15 or below; more fields would need WriteMapHeader, as in the first formatter.
			offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
			// The whole list goes through the resolver's list formatter. Each element is a full
			// blueprint record, written by the formatter the resolver supplies for that record
			// type.
			offset += formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData>>().Serialize(ref bytes, offset, value.data, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
			offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);

			// The result covers the one header byte plus the three pairs.
			return offset - startOffset;
		}

		/// <summary>
		/// Reads the wrapper with the same key-matching loop as the blueprint record, so missing
		/// keys leave null fields and unknown keys are skipped.
		/// </summary>
		public global::HomeGarden.GameInstanceHomeGardenAreaBlueprintData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
		{
			if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
			{
				readSize = 1;
				return null;
			}

			int startOffset = offset;
			int length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
			offset += readSize;

			var __data__ = default(List<global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData>);
			var __cmd__ = default(string);
			var __worker_area__ = default(int[]);

			for (int i = 0; i < length; i++)
			{
				var key = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
				offset += readSize;
				int id;
				if (!____keyMapping.TryGetValueSafe(key, out id))
				{
					readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
				}
				else
				{
					switch (id)
					{
						case 0:
							// Each record in the list reports its own length to the list
							// formatter, which lets the list step from one record to the next and
							// lets this loop advance past the whole list.
							__data__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 1:
							__cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 2:
							__worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						default:
							readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
							break;
					}
				}

				offset += readSize;
			}

			readSize = offset - startOffset;

			// The object is built after the loop, so the returned wrapper holds exactly the values
			// read, or nulls for absent keys.
			var ____result = new global::HomeGarden.GameInstanceHomeGardenAreaBlueprintData();
			____result.data = __data__;
			____result.cmd = __cmd__;
			____result.worker_area = __worker_area__;
			return ____result;
		}
	}


	/// <summary>
	/// Handles the blueprint state update: an int id and a lock state, plus cmd and worker_area. It
	/// has four entries, so its fixmap header byte is 0x84.
	/// </summary>
	public sealed class UpdataBlueprintDataStateFormServerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::HomeGarden.UpdataBlueprintDataStateFormServer>
	{

		private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
		private readonly byte[][] ____stringByteKeys;

		public UpdataBlueprintDataStateFormServerFormatter()
		{
			this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
			{
				{ "bluePrint_id", 0 },
				{ "status", 1 },
				{ "cmd", 2 },
				{ "worker_area", 3 }
            };

			this.____stringByteKeys = new byte[][]
			{
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("bluePrint_id"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("status"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
		}

		public int Serialize(ref byte[] bytes, int offset, global::HomeGarden.UpdataBlueprintDataStateFormServer value, global::MessagePack.IFormatterResolver formatterResolver)
		{
			if (value == null)
			{
				return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
			}

			int startOffset = offset;
			// The count 4 matches the four pairs below; changing the number of pairs without
			// changing it would corrupt every value read after this map.
			offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.bluePrint_id);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
			// The status uses the same resolver-supplied enum formatter as the blueprintstate
			// field of the blueprint record, so both encode a BluePrintLockState alike.
			offset += formatterResolver.GetFormatterWithVerify<global::HomeGarden.BluePrintLockState>().Serialize(ref bytes, offset, value.status, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
			offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);

			return offset - startOffset;
		}

		public global::HomeGarden.UpdataBlueprintDataStateFormServer Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
		{
			if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
			{
				readSize = 1;
				return null;
			}

			int startOffset = offset;
			int length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
			offset += readSize;

			// If the input has no bluePrint_id key, the id stays 0 and the status stays at the
			// enum's zero value.
			var __bluePrint_id__ = default(int);
			var __status__ = default(global::HomeGarden.BluePrintLockState);
			var __cmd__ = default(string);
			var __worker_area__ = default(int[]);

			for (int i = 0; i < length; i++)
			{
				var key = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
				offset += readSize;
				int id;
				// Unknown keys are skipped as in the other formatters, which keeps this reader
				// tolerant of extra entries.
				if (!____keyMapping.TryGetValueSafe(key, out id))
				{
					readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
				}
				else
				{
					switch (id)
					{
						case 0:
							__bluePrint_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 1:
							__status__ = formatterResolver.GetFormatterWithVerify<global::HomeGarden.BluePrintLockState>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 2:
							__cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 3:
							__worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						default:
							readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
							break;
					}
				}

				offset += readSize;
			}

			readSize = offset - startOffset;

			var ____result = new global::HomeGarden.UpdataBlueprintDataStateFormServer();
			____result.bluePrint_id = __bluePrint_id__;
			____result.status = __status__;
			____result.cmd = __cmd__;
			____result.worker_area = __worker_area__;
			return ____result;
		}
	}


	/// <summary>
	/// Handles the garden area state update: an int area id and a HomeGardenAreaState, plus cmd and
	/// worker_area, in a four-entry fixmap.
	/// </summary>
	public sealed class UpdateGardenAreaStateFormServerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::HomeGarden.UpdateGardenAreaStateFormServer>
	{

		private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
		private readonly byte[][] ____stringByteKeys;

		public UpdateGardenAreaStateFormServerFormatter()
		{
			this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
			{
				{ "area_id", 0 },
				{ "garden_area_state", 1 },
				{ "cmd", 2 },
				{ "worker_area", 3 }
            };

			this.____stringByteKeys = new byte[][]
			{
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("area_id"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("garden_area_state"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
		}

		public int Serialize(ref byte[] bytes, int offset, global::HomeGarden.UpdateGardenAreaStateFormServer value, global::MessagePack.IFormatterResolver formatterResolver)
		{
			if (value == null)
			{
				return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
			}

			int startOffset = offset;
			offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 4);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
			offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.area_id);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
			// The area state is written through the resolver's formatter for HomeGardenAreaState,
			// so the resolver must supply one for that enum as well.
			offset += formatterResolver.GetFormatterWithVerify<global::HomeGarden.HomeGardenAreaState>().Serialize(ref bytes, offset, value.garden_area_state, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[3]);
			offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);

			return offset - startOffset;
		}

		public global::HomeGarden.UpdateGardenAreaStateFormServer Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
		{
			if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
			{
				readSize = 1;
				return null;
			}

			int startOffset = offset;
			int length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
			offset += readSize;

			// These defaults are what the result carries for any key missing from the input.
			var __area_id__ = default(int);
			var __garden_area_state__ = default(global::HomeGarden.HomeGardenAreaState);
			var __cmd__ = default(string);
			var __worker_area__ = default(int[]);

			for (int i = 0; i < length; i++)
			{
				var key = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
				offset += readSize;
				int id;
				if (!____keyMapping.TryGetValueSafe(key, out id))
				{
					readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
				}
				else
				{
					switch (id)
					{
						case 0:
							__area_id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
							break;
						case 1:
							// The enum is read back with the same resolver-supplied formatter that
							// wrote it.
							__garden_area_state__ = formatterResolver.GetFormatterWithVerify<global::HomeGarden.HomeGardenAreaState>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 2:
							__cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 3:
							__worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						default:
							readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
							break;
					}
				}

				offset += readSize;
			}

			readSize = offset - startOffset;

			var ____result = new global::HomeGarden.UpdateGardenAreaStateFormServer();
			____result.area_id = __area_id__;
			____result.garden_area_state = __garden_area_state__;
			____result.cmd = __cmd__;
			____result.worker_area = __worker_area__;
			return ____result;
		}
	}


	/// <summary>
	/// Handles a message carrying a bool result flag plus cmd and worker_area, in a three-entry
	/// fixmap.
	/// </summary>
	public sealed class OnReceiveUpdataBlueprintDataStateFormServerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::HomeGarden.OnReceiveUpdataBlueprintDataStateFormServer>
	{

		private readonly global::MessagePack.Internal.AutomataDictionary ____keyMapping;
		private readonly byte[][] ____stringByteKeys;

		public OnReceiveUpdataBlueprintDataStateFormServerFormatter()
		{
			this.____keyMapping = new global::MessagePack.Internal.AutomataDictionary()
			{
				{ "result", 0 },
				{ "cmd", 1 },
				{ "worker_area", 2 }
            };

			this.____stringByteKeys = new byte[][]
			{
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("result"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("cmd"),
				global::MessagePack.MessagePackBinary.GetEncodedStringBytes("worker_area")
            };
		}

		public int Serialize(ref byte[] bytes, int offset, global::HomeGarden.OnReceiveUpdataBlueprintDataStateFormServer value, global::MessagePack.IFormatterResolver formatterResolver)
		{
			if (value == null)
			{
				return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);
			}

			int startOffset = offset;
			offset += global::MessagePack.MessagePackBinary.WriteFixedMapHeaderUnsafe(ref bytes, offset, 3);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[0]);
			// WriteBoolean takes one byte, since true and false each have their own marker.
			offset += global::MessagePack.MessagePackBinary.WriteBoolean(ref bytes, offset, value.result);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[1]);
			offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.cmd, formatterResolver);

			offset += global::MessagePack.MessagePackBinary.WriteRaw(ref bytes, offset, this.____stringByteKeys[2]);
			offset += formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref bytes, offset, value.worker_area, formatterResolver);

			return offset - startOffset;
		}

		public global::HomeGarden.OnReceiveUpdataBlueprintDataStateFormServer Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
		{
			if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
			{
				readSize = 1;
				return null;
			}

			int startOffset = offset;
			int length = global::MessagePack.MessagePackBinary.ReadMapHeader(bytes, offset, out readSize);
			offset += readSize;

			// If the result key is absent, the flag stays false, which cannot be told apart from
			// an explicit false.
			var __result__ = default(bool);
			var __cmd__ = default(string);
			var __worker_area__ = default(int[]);

			for (int i = 0; i < length; i++)
			{
				var key = global::MessagePack.MessagePackBinary.ReadStringSegment(bytes, offset, out readSize);
				offset += readSize;
				int id;
				if (!____keyMapping.TryGetValueSafe(key, out id))
				{
					readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
				}
				else
				{
					switch (id)
					{
						case 0:
							// ReadBoolean expects one of the two bool markers and consumes a
							// single byte.
							__result__ = global::MessagePack.MessagePackBinary.ReadBoolean(bytes, offset, out readSize);
							break;
						case 1:
							__cmd__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						case 2:
							__worker_area__ = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(bytes, offset, formatterResolver, out readSize);
							break;
						default:
							readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
							break;
					}
				}

				offset += readSize;
			}

			// As in every formatter here, the reported size includes the header and all entries,
			// skipped ones too.
			readSize = offset - startOffset;

			var ____result = new global::HomeGarden.OnReceiveUpdataBlueprintDataStateFormServer();
			____result.result = __result__;
			____result.cmd = __cmd__;
			____result.worker_area = __worker_area__;
			// The returned object holds the values read, or defaults for keys that were absent.
			return ____result;
		}
	}

}
