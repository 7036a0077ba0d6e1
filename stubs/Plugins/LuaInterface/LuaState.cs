// Stand-in for tolua's LuaInterface: LuaState and LuaFunction over KeraLua (a real Lua 5.4).
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public class LuaState : IDisposable
    {
        public Lua L { get; private set; }

        public LuaState()
        {
            L = new Lua();
        }

        public void Start()
        {
        }

        /// <summary>Runs a chunk; a Lua error becomes a LuaException.</summary>
        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            if (L.LoadString(chunk, chunkName) != LuaStatus.OK || L.PCall(0, 0, 0) != LuaStatus.OK)
            {
                string error = L.ToString(-1);
                L.Pop(1);
                throw new LuaException(error);
            }
        }

        /// <summary>The function at a dotted global name ("GameManager.CheckVersion"), or null.</summary>
        public LuaFunction GetFunction(string name)
        {
            string[] parts = name.Split('.');
            L.GetGlobal(parts[0]);
            for (int i = 1; i < parts.Length && L.Type(-1) == LuaType.Table; i++)
            {
                L.GetField(-1, parts[i]);
                L.Remove(-2);
            }
            if (L.Type(-1) != LuaType.Function)
            {
                L.Pop(1);
                return null;
            }
            return new LuaFunction(this, L.Ref(LuaRegistry.Index));
        }

        /// <summary>Pushes a C# value as its Lua value.</summary>
        public void Push(object value)
        {
            switch (value)
            {
                case null: L.PushNil(); break;
                case bool b: L.PushBoolean(b); break;
                case string s: L.PushString(s); break;
                case int _: case long _: case short _: case byte _: case uint _: L.PushInteger(Convert.ToInt64(value)); break;
                case float _: case double _: L.PushNumber(Convert.ToDouble(value)); break;
                case Enum e: L.PushInteger(Convert.ToInt64(e)); break;
                case LuaFunction f: L.RawGetInteger(LuaRegistry.Index, f.reference); break;
                default: throw new LuaException("can't push " + value.GetType().FullName + " to Lua");
            }
        }

        /// <summary>The Lua value at index as a C# value.</summary>
        public object ToObject(int index)
        {
            switch (L.Type(index))
            {
                case LuaType.Boolean: return L.ToBoolean(index);
                case LuaType.Number: return L.IsInteger(index) ? (object)L.ToInteger(index) : L.ToNumber(index);
                case LuaType.String: return L.ToString(index, false);
                case LuaType.Function:
                    L.PushCopy(index);
                    return new LuaFunction(this, L.Ref(LuaRegistry.Index));
                default: return null;
            }
        }

        public void Dispose()
        {
            if (L != null)
            {
                L.Dispose();
                L = null;
            }
        }
    }

    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        internal int reference;

        public LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        /// <summary>Calls the function; returns what it returned.</summary>
        public object[] Call(params object[] args)
        {
            Lua L = state.L;
            int top = L.GetTop();
            L.RawGetInteger(LuaRegistry.Index, reference);
            args = args ?? new object[0];
            foreach (object arg in args)
            {
                state.Push(arg);
            }
            if (L.PCall(args.Length, -1, 0) != LuaStatus.OK)
            {
                string error = L.ToString(-1);
                L.SetTop(top);
                throw new LuaException(error);
            }
            var results = new List<object>();
            for (int i = top + 1; i <= L.GetTop(); i++)
            {
                results.Add(state.ToObject(i));
            }
            L.SetTop(top);
            return results.ToArray();
        }

        public void Dispose()
        {
            if (state.L != null)
            {
                state.L.Unref(LuaRegistry.Index, reference);
            }
        }
    }
}
