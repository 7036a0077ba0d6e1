// Stand-in for tolua's LuaInterface: LuaState over KeraLua (a real Lua 5.4) - runs chunks, finds
// functions, registers wrapped C# classes (BeginModule/BeginClass/RegFunction/RegVar/RegConstant/
// EndClass, BeginStaticLibs, RegEnum) and keeps the C# objects that Lua holds as userdata.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    /// <summary>
    /// One Lua VM. A registered class is one Lua table: it is both the global scripts reach it by
    /// (USER.New, UIManager.Instance) and the metatable of its instances' userdata. Methods sit in
    /// it raw; properties in its ".get"/".set" tables; ".base" links the nearest registered base.
    /// </summary>
    public class LuaState : IDisposable
    {
        public Lua L { get; private set; }

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static LuaState last;

        // Marks a failed C# callback: it returns (ErrTag, message) and the Lua side raises the error,
        // so no longjmp ever crosses managed frames.
        internal static readonly IntPtr ErrTag = new IntPtr(0x746F6C75);
        internal const int UdMagic = 0x746F6C75;

        // Kept here so the GC never frees a delegate native code still points at.
        readonly List<Delegate> pinned = new List<Delegate>();
        static readonly LuaCSFunction gcFn = Collect, indexerFn = Indexer, eqFn = Equal, toIntFn = EnumToInt;

        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> handles = new Dictionary<object, int>(new ObjectComparer());
        int nextHandle = 1;

        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> declaredBase = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> nearest = new Dictionary<Type, int>();
        internal int cacheRef, objectRef, wrapRef, constRef, newClassRef, publishRef, staticMtRef;

        readonly List<string> modules = new List<string>();
        int currentRef = -1;
        Type currentType;
        string currentName;

        const string Bootstrap = @"
local ERR, gc, tostr, eq, indexer = ...
local rawget, rawset, getmetatable, error, select, type, tostring, next = rawget, rawset, getmetatable, error, select, type, tostring, next
local G = _G
local function ret(...)
    if (...) == ERR then error(select(2, ...), 2) end
    return ...
end
local function wrap(f) return function(...) return ret(f(...)) end end
local function index(self, k)
    local mt = getmetatable(self)
    repeat
        local v = rawget(mt, k)
        if v ~= nil then return v end
        local g = rawget(mt, '.get')[k]
        if g then return ret(g(self)) end
        mt = rawget(mt, '.base')
    until mt == nil
    if type(k) == 'number' or k == 'Length' or k == 'Count' then return ret(indexer(self, k)) end
    return nil
end
local function set(self, top, k, v, static)
    local mt = top
    repeat
        local s = rawget(mt, '.set')[k]
        if s then return ret(s(self, v)) end
        if rawget(mt, '.get')[k] ~= nil then error(rawget(top, '.name') .. '.' .. tostring(k) .. ' is read-only', 2) end
        mt = rawget(mt, '.base')
    until mt == nil
    if static then return rawset(self, k, v) end -- a class table takes new fields (scripts extending it)
    error('field or property ' .. tostring(k) .. ' does not exist in ' .. rawget(top, '.name'), 2)
end
local function newindex(self, k, v) return set(self, getmetatable(self), k, v, false) end
local smt = {
    __index = function(t, k)
        local mt = t
        repeat
            local g = rawget(mt, '.get')[k]
            if g then return ret(g(t)) end
            mt = rawget(mt, '.base')
            if mt then
                local v = rawget(mt, k)
                if v ~= nil then return v end
            end
        until mt == nil
        return nil
    end,
    __newindex = function(t, k, v) return set(t, t, k, v, true) end,
}
local wtostr, weq = wrap(tostr), wrap(eq)
local function newclass(name, base)
    return { ['.name'] = name, ['.get'] = {}, ['.set'] = {}, ['.base'] = base,
             __index = index, __newindex = newindex, __gc = gc, __tostring = wtostr, __eq = weq }
end
local function publish(path, name, mt)
    local t = G
    for seg in path:gmatch('[^%.]+') do
        local n = rawget(t, seg)
        if type(n) ~= 'table' then n = {}; rawset(t, seg, n) end
        t = n
    end
    local old = rawget(t, name)
    if type(old) == 'table' and old ~= mt then
        for k, v in next, old do if rawget(mt, k) == nil then rawset(mt, k, v) end end
    end
    rawset(t, name, mt)
end
local cache = setmetatable({}, { __mode = 'v' })
return cache, newclass('System.Object', nil), wrap, function(v) return function() return v end end, newclass, publish, smt
";

        public LuaState()
        {
            L = new Lua();
            L.Encoding = Encoding.UTF8;
            lock (states) states[L.Handle] = this;
            L.LoadString(Bootstrap, "=tolua");
            L.PushLightUserData(ErrTag);
            PushCFunction(gcFn);
            PushCFunction(op_ToStringFn);
            PushCFunction(eqFn);
            PushCFunction(indexerFn);
            if (L.PCall(5, 7, 0) != LuaStatus.OK)
            {
                throw new LuaException(L.ToString(-1, false));
            }
            staticMtRef = L.Ref(LuaRegistry.Index);
            publishRef = L.Ref(LuaRegistry.Index);
            newClassRef = L.Ref(LuaRegistry.Index);
            constRef = L.Ref(LuaRegistry.Index);
            wrapRef = L.Ref(LuaRegistry.Index);
            objectRef = L.Ref(LuaRegistry.Index);
            cacheRef = L.Ref(LuaRegistry.Index);
        }

        static readonly LuaCSFunction op_ToStringFn = ToLua.op_ToString;

        /// <summary>
        /// Start has an empty body in this stub, because the constructor already leaves the state
        /// ready to run chunks. tolua's LuaState.Start does real work: it loads tolua's base Lua
        /// libraries, and this stub never loads them.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>The LuaState owning a lua_State pointer (the main one or a coroutine's).</summary>
        internal static LuaState Get(IntPtr ptr)
        {
            LuaState s = last;
            if (s != null && s.L != null && s.L.Handle == ptr) return s;
            lock (states)
            {
                if (!states.TryGetValue(ptr, out s))
                {
                    Lua thread = Lua.FromIntPtr(ptr);
                    if (thread == null || !states.TryGetValue(thread.MainThread.Handle, out s))
                    {
                        throw new LuaException("no LuaState for this lua_State");
                    }
                }
            }
            last = s;
            return s;
        }

        /// <summary>Runs a chunk; a Lua error becomes a LuaException.</summary>
        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            if (L.LoadString(chunk, chunkName) != LuaStatus.OK || L.PCall(0, 0, 0) != LuaStatus.OK)
            {
                string error = L.ToString(-1, false);
                L.Pop(1);
                throw new LuaException(error);
            }
        }

        /// <summary>The function at a dotted global name ("GameManager.CheckVersion"), or null.</summary>
        public LuaFunction GetFunction(string name)
        {
            L.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (L.Type(-1) != LuaType.Table)
                {
                    break;
                }
                L.PushString(part);
                L.RawGet(-2);
                L.Remove(-2);
            }
            if (L.Type(-1) != LuaType.Function)
            {
                L.Pop(1);
                return null;
            }
            return new LuaFunction(this, L.Ref(LuaRegistry.Index));
        }

        // ---- registration ----------------------------------------------------------------------

        /// <summary>Opens a module: following classes go into the table at the module path. Null is the
        /// global table. Without any open module a class goes under its C# namespace path.</summary>
        public void BeginModule(string name)
        {
            modules.Add(name);
        }

        public void EndModule()
        {
            modules.RemoveAt(modules.Count - 1);
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            BeginTable(t, name ?? t.Name);
            declaredBase[t] = baseType;
            return currentRef;
        }

        public void EndClass()
        {
            L.RawGetInteger(LuaRegistry.Index, currentRef);
            L.RawGetInteger(LuaRegistry.Index, staticMtRef);
            L.SetMetaTable(-2);
            L.Pop(1);
            Publish(currentType, currentName, currentRef);
            if (currentType != null)
            {
                nearest.Clear();
                LinkBases();
            }
            currentRef = -1;
            currentType = null;
        }

        /// <summary>A table of static functions (LuaHelper): RegFunction/RegVar work as in a class.</summary>
        public void BeginStaticLibs(string name)
        {
            BeginTable(null, name);
        }

        public void EndStaticLibs()
        {
            EndClass();
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            L.RawGetInteger(LuaRegistry.Index, currentRef);
            L.PushString(name);
            PushWrapped(func);
            L.RawSet(-3);
            L.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            L.RawGetInteger(LuaRegistry.Index, currentRef);
            if (get != null)
            {
                L.PushString(".get");
                L.RawGet(-2);
                L.PushString(name);
                PushCFunction(get);
                L.RawSet(-3);
                L.Pop(1);
            }
            if (set != null)
            {
                L.PushString(".set");
                L.RawGet(-2);
                L.PushString(name);
                PushCFunction(set);
                L.RawSet(-3);
                L.Pop(1);
            }
            L.Pop(1);
        }

        public void RegConstant(string name, double d)
        {
            L.RawGetInteger(LuaRegistry.Index, currentRef);
            L.PushString(".get");
            L.RawGet(-2);
            L.PushString(name);
            L.RawGetInteger(LuaRegistry.Index, constRef);
            if (d == Math.Floor(d) && Math.Abs(d) < 9e15) L.PushInteger((long)d); else L.PushNumber(d);
            L.Call(1, 1);
            L.RawSet(-3);
            L.Pop(2);
        }

        /// <summary>Registers an enum as userdata values: Type.Name holds each member (StartUpLogic.Login),
        /// value:ToInt() gives the number, Type.IntToEnum(n) the member, tostring the name.</summary>
        public void RegEnum(Type t, string name = null)
        {
            BeginClass(t, typeof(object), name);
            L.RawGetInteger(LuaRegistry.Index, currentRef);
            foreach (object value in Enum.GetValues(t))
            {
                L.PushString(Enum.GetName(t, value));
                ToLua.PushUserData(L, this, value);
                L.RawSet(-3);
            }
            L.Pop(1);
            RegFunction("ToInt", toIntFn);
            RegFunction("IntToEnum", p =>
            {
                try
                {
                    ToLua.Push(p, Enum.ToObject(t, (long)LuaDLL.luaL_checknumber(p, LuaDLL.lua_gettop(p))));
                    return 1;
                }
                catch (Exception e)
                {
                    return LuaDLL.toluaL_exception(p, e);
                }
            });
            EndClass();
        }

        void BeginTable(Type t, string name)
        {
            if (t == null || !classRefs.TryGetValue(t, out currentRef))
            {
                L.RawGetInteger(LuaRegistry.Index, newClassRef);
                L.PushString(t != null ? t.FullName : name);
                L.RawGetInteger(LuaRegistry.Index, objectRef);
                L.Call(2, 1);
                currentRef = L.Ref(LuaRegistry.Index);
                if (t != null) classRefs[t] = currentRef;
            }
            currentType = t;
            currentName = name;
        }

        void Publish(Type t, string name, int reference)
        {
            var path = new StringBuilder();
            if (modules.Count > 0)
            {
                foreach (string m in modules) if (m != null) path.Append(m).Append('.');
            }
            else if (t != null)
            {
                if (!string.IsNullOrEmpty(t.Namespace)) path.Append(t.Namespace).Append('.');
                var outer = new List<string>();
                for (Type d = t.DeclaringType; d != null; d = d.DeclaringType) outer.Insert(0, d.Name);
                foreach (string o in outer) path.Append(o).Append('.');
            }
            L.RawGetInteger(LuaRegistry.Index, publishRef);
            L.PushString(path.ToString());
            L.PushString(name);
            L.RawGetInteger(LuaRegistry.Index, reference);
            L.Call(3, 0);
        }

        // Every registered class's ".base" is the nearest registered class up its declared base chain.
        void LinkBases()
        {
            foreach (var pair in classRefs)
            {
                Type b;
                declaredBase.TryGetValue(pair.Key, out b);
                int baseRef = objectRef;
                for (; b != null; b = b.BaseType)
                {
                    if (b != pair.Key && classRefs.TryGetValue(b, out baseRef)) break;
                    baseRef = objectRef;
                }
                L.RawGetInteger(LuaRegistry.Index, pair.Value);
                L.PushString(".base");
                L.RawGetInteger(LuaRegistry.Index, baseRef);
                L.RawSet(-3);
                L.Pop(1);
            }
        }

        internal void PushCFunction(LuaCSFunction f)
        {
            KeraLua.LuaFunction native = new KeraLua.LuaFunction(f);
            pinned.Add(native);
            L.PushCFunction(native);
        }

        void PushWrapped(LuaCSFunction f)
        {
            L.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushCFunction(f);
            L.Call(1, 1);
        }

        // ---- objects ---------------------------------------------------------------------------

        /// <summary>Registry ref of the metatable for an object of type t: its nearest registered class.</summary>
        internal int MetaRef(Type t)
        {
            int r;
            if (nearest.TryGetValue(t, out r)) return r;
            r = objectRef;
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (classRefs.TryGetValue(b, out r)) break;
                r = objectRef;
            }
            nearest[t] = r;
            return r;
        }

        internal bool TryGetHandle(object o, out int handle)
        {
            return handles.TryGetValue(o, out handle);
        }

        internal int AddObject(object o)
        {
            int h = nextHandle++;
            objects[h] = o;
            handles[o] = h;
            return h;
        }

        internal object GetObject(int handle)
        {
            object o;
            objects.TryGetValue(handle, out o);
            return o;
        }

        // __gc of every userdata: Lua no longer holds the object.
        static int Collect(IntPtr ptr)
        {
            try
            {
                LuaState state = Get(ptr);
                int h;
                object o;
                if (ToLua.TryGetHandle(Lua.FromIntPtr(ptr), 1, out h) && state.objects.TryGetValue(h, out o))
                {
                    state.objects.Remove(h);
                    int current;
                    if (state.handles.TryGetValue(o, out current) && current == h) state.handles.Remove(o);
                }
            }
            catch (Exception)
            {
                // A finalizer has nothing to report to; the handle just stays.
            }
            return 0;
        }

        // __eq: value types (enums, structs) compare by value.
        static int Equal(IntPtr ptr)
        {
            try
            {
                object a = ToLua.ToObject(ptr, 1), b = ToLua.ToObject(ptr, 2);
                LuaDLL.lua_pushboolean(ptr, a == null ? b == null : a.Equals(b));
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(ptr, e);
            }
        }

        // Arrays and lists: obj[i] (0-based, as in C#), obj.Length, obj.Count.
        static int Indexer(IntPtr ptr)
        {
            try
            {
                object o = ToLua.ToObject(ptr, 1);
                var list = o as System.Collections.IList;
                var coll = o as System.Collections.ICollection;
                Lua l = Lua.FromIntPtr(ptr);
                if (list != null && l.Type(2) == LuaType.Number)
                {
                    ToLua.Push(ptr, list[(int)l.ToNumber(2)]);
                }
                else if (coll != null && (l.ToString(2, false) == "Length" || l.ToString(2, false) == "Count"))
                {
                    l.PushInteger(coll.Count);
                }
                else
                {
                    l.PushNil();
                }
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(ptr, e);
            }
        }

        static int EnumToInt(IntPtr ptr)
        {
            try
            {
                object o = ToLua.ToObject(ptr, 1);
                LuaDLL.lua_pushinteger(ptr, Convert.ToInt64(o));
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(ptr, e);
            }
        }

        public void Dispose()
        {
            if (L != null)
            {
                IntPtr handle = L.Handle;
                L.Dispose();
                lock (states) states.Remove(handle);
                if (last == this) last = null;
                L = null;
                objects.Clear();
                handles.Clear();
            }
        }

        // Reference types are the same object only when identical; boxed values when equal.
        sealed class ObjectComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return a is ValueType ? a.Equals(b) : ReferenceEquals(a, b);
            }

            public int GetHashCode(object o)
            {
                return o is ValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
