using System;
using System.Runtime.InteropServices;

namespace RennoNix
{
    /// <summary>
    /// A double and a 64-bit unsigned integer over the same 8 bytes, so a double's bit pattern can
    /// be stored or loaded as an integer without converting the value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct UnionObject64
    {
        [FieldOffset(0)]
        public double dl;

        [FieldOffset(0)]
        public UInt64 u64;
    }
}
