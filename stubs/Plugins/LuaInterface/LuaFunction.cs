// Stand-in for tolua's LuaInterface: LuaBaseRef and LuaFunction (a Lua function held in the registry,
// callable from C#), LuaByteBuffer (bytes handed to Lua as a string) and MonoPInvokeCallbackAttribute.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    /// <summary>Marks methods native code calls back; informational under Mono's JIT.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public struct LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buffer)
        {
            this.buffer = buffer;
        }
    }

    /// <summary>A Lua value kept alive by a registry reference until Dispose.</summary>
    public class LuaBaseRef : IDisposable
    {
        protected readonly LuaState state;
        internal int reference;

        public LuaBaseRef(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        public bool IsAlive { get { return reference >= 0 && state.L != null; } }

        public virtual void Dispose()
        {
            if (IsAlive)
            {
                state.L.Unref(LuaRegistry.Index, reference);
            }
            reference = -1;
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        public LuaFunction(LuaState state, int reference) : base(state, reference) { }

        /// <summary>Calls the function with the arguments pushed as with ToLua.Push (C# objects as
        /// userdata); returns what it returned. A Lua error throws LuaException.</summary>
        public object[] Call(params object[] args)
        {
            if (!IsAlive) throw new LuaException("the LuaFunction was disposed");
            Lua L = state.L;
            int top = L.GetTop();
            try
            {
                L.RawGetInteger(LuaRegistry.Index, reference);
                args = args ?? new object[0];
                foreach (object arg in args)
                {
                    ToLua.Push(L.Handle, arg);
                }
                if (L.PCall(args.Length, -1, 0) != LuaStatus.OK)
                {
                    throw new LuaException(L.ToString(-1, false) ?? "(error object is a " + L.TypeName(-1) + " value)");
                }
                var results = new List<object>();
                for (int i = top + 1; i <= L.GetTop(); i++)
                {
                    results.Add(ToLua.ToVar(L, i, true));
                }
                return results.ToArray();
            }
            finally
            {
                L.SetTop(top);
            }
        }
    }
}
