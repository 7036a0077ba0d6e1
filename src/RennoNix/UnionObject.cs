using System;
using System.Runtime.InteropServices;

namespace RennoNix
{
    /// <summary>
    /// A float and a 32-bit unsigned integer over the same 4 bytes, so a float's bit pattern can
    /// be stored or loaded as an integer without converting the value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct UnionObject
    {
        [FieldOffset(0)]
        public float f;

        [FieldOffset(0)]
        public UInt32 i;
    }
}
