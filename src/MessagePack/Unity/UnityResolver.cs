/*
 * Writes Vector2, Vector3, Vector4, Quaternion and Color as MessagePack arrays of floats.
 * GetFormatter picks a FloatsFormatter by type and gives it one lambda that takes the struct apart
 * and one that builds it back; any other type gets null, so the next resolver is asked.
 */
using MessagePack.Formatters;
using UnityEngine;

namespace MessagePack.Unity
{
    /// <summary>
    /// Formatters of the engine's maths structs: each is an array of its float components.
    /// </summary>
    public class UnityResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new UnityResolver();

        UnityResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            object formatter = null;
            if (typeof(T) == typeof(Vector2))
            {
                formatter = new FloatsFormatter<Vector2>(v => new[] { v.x, v.y }, f => new Vector2(f[0], f[1]));
            }
            else if (typeof(T) == typeof(Vector3))
            {
                formatter = new FloatsFormatter<Vector3>(v => new[] { v.x, v.y, v.z }, f => new Vector3(f[0], f[1], f[2]));
            }
            else if (typeof(T) == typeof(Vector4))
            {
                formatter = new FloatsFormatter<Vector4>(v => new[] { v.x, v.y, v.z, v.w }, f => new Vector4(f[0], f[1], f[2], f[3]));
            }
            else if (typeof(T) == typeof(Quaternion))
            {
                // The order of components here is their order in the data: Quaternion as x, y, z,
                // w and Color as r, g, b, a; reordering them would misread values written before.
                formatter = new FloatsFormatter<Quaternion>(v => new[] { v.x, v.y, v.z, v.w }, f => new Quaternion(f[0], f[1], f[2], f[3]));
            }
            else if (typeof(T) == typeof(Color))
            {
                formatter = new FloatsFormatter<Color>(v => new[] { v.r, v.g, v.b, v.a }, f => new Color(f[0], f[1], f[2], f[3]));
            }
            return (IMessagePackFormatter<T>)formatter;
        }

        class FloatsFormatter<T> : IMessagePackFormatter<T>
        {
            readonly System.Func<T, float[]> toFloats;
            readonly System.Func<float[], T> fromFloats;

            public FloatsFormatter(System.Func<T, float[]> toFloats, System.Func<float[], T> fromFloats)
            {
                this.toFloats = toFloats;
                this.fromFloats = fromFloats;
            }

            /// <summary>
            /// Writes the header with the float count and then each float, moving offset by the
            /// size each write returns; bytes is passed by ref because a write may replace it with
            /// a larger array. Vector3 (1, 2, 3) takes a one-byte array header and three five-byte
            /// float32 values, so 16 is returned.
            /// </summary>
            public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
            {
                float[] values = toFloats(value);
                int start = offset;
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, values.Length);
                foreach (float f in values)
                {
                    offset += MessagePackBinary.WriteSingle(ref bytes, offset, f);
                }
                return offset - start;
            }

            public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
            {
                int start = offset;
                int size;
                // The count comes from the data, not from T: fromFloats indexes as many floats as
                // T has components, so a shorter array fails there, while extra floats are read
                // and dropped.
                int count = MessagePackBinary.ReadArrayHeader(bytes, offset, out size);
                offset += size;
                float[] values = new float[count];
                for (int i = 0; i < count; i++)
                {
                    values[i] = MessagePackBinary.ReadSingle(bytes, offset, out size);
                    offset += size;
                }
                // readSize gives the bytes this value took, header included, so the caller can
                // move on to the next value.
                readSize = offset - start;
                return fromFloats(values);
            }
        }
    }
}
