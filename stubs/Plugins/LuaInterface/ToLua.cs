// Stand-in for tolua's LuaInterface: ToLua (push/check/convert values between the Lua stack and C#),
// TypeChecker (overload tests) and StackTraits, over KeraLua's Lua 5.4. C# objects are userdata
// holding a handle, one userdata per object (a weak-valued cache), with the metatable of the nearest
// registered class; Vector3 is a Lua table {x,y,z}; Lua functions become C# delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        // ---- push ------------------------------------------------------------------------------

        public static void Push(IntPtr L, object o)
        {
            Lua l = Lua.FromIntPtr(L);
            switch (o)
            {
                case null: l.PushNil(); return;
                case string s: l.PushString(s); return;
                case bool b: l.PushBoolean(b); return;
                case Enum _: PushUserData(l, LuaState.Get(L), o); return;
                case float f: l.PushNumber(f); return;
                case double d: l.PushNumber(d); return;
                case decimal m: l.PushNumber((double)m); return;
                case ulong u: l.PushNumber(u); return;
                case Vector3 v: Push(L, v); return;
                case LuaBaseRef r: Push(L, r); return;
                case LuaByteBuffer bb: l.PushBuffer(bb.buffer); return;
                case Delegate dg: Push(L, dg); return;
                case UnityEngine.Object uo: Push(L, uo); return;
            }
            if (o is IConvertible && o.GetType().IsPrimitive)
            {
                l.PushInteger(Convert.ToInt64(o));
                return;
            }
            PushUserData(l, LuaState.Get(L), o);
        }

        public static void Push(IntPtr L, Enum e) { Push(L, (object)e); }
        public static void Push(IntPtr L, Type t) { PushObject(L, t); }
        public static void Push(IntPtr L, Array a) { PushObject(L, a); }
        public static void Push(IntPtr L, IEnumerator e) { PushObject(L, e); }

        /// <summary>A destroyed object arrives in Lua as nil, as it compares to null in C#.</summary>
        public static void Push(IntPtr L, UnityEngine.Object o)
        {
            PushObject(L, o);
        }

        public static void Push(IntPtr L, Vector3 v)
        {
            Lua l = Lua.FromIntPtr(L);
            // The table gets no metatable here, so no Vector3 methods or operators work on it in
            // Lua. tolua pushes Vector3 as a table whose metatable is its Lua-side Vector3 class.
            l.CreateTable(0, 3);
            l.PushNumber(v.x); l.SetField(-2, "x");
            l.PushNumber(v.y); l.SetField(-2, "y");
            l.PushNumber(v.z); l.SetField(-2, "z");
        }

        public static void Push(IntPtr L, LuaBaseRef r)
        {
            Lua l = Lua.FromIntPtr(L);
            if (r == null || r.reference < 0) l.PushNil();
            else l.RawGetInteger(LuaRegistry.Index, r.reference);
        }

        /// <summary>A delegate made from a Lua function goes back as that function.</summary>
        public static void Push(IntPtr L, Delegate d)
        {
            LuaFunction source;
            if (d != null && delegateSources.TryGetValue(d, out source)) Push(L, source);
            else PushObject(L, d);
        }

        public static void PushObject(IntPtr L, object o)
        {
            if (o == null || o is string || o is Vector3 || o is LuaBaseRef) Push(L, o);
            else if (o is UnityEngine.Object && (UnityEngine.Object)o == null) LuaDLL.lua_pushnil(L);
            else PushUserData(Lua.FromIntPtr(L), LuaState.Get(L), o);
        }

        public static void PushSealed<T>(IntPtr L, T o) { Push(L, (object)o); }

        public static void PushValue<T>(IntPtr L, T v) where T : struct { Push(L, (object)v); }

        internal static void PushUserData(Lua l, LuaState state, object o)
        {
            int h;
            l.RawGetInteger(LuaRegistry.Index, state.cacheRef);
            if (state.TryGetHandle(o, out h))
            {
                if (l.RawGetInteger(-1, h) != LuaType.Nil)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            h = state.AddObject(o);
            IntPtr p = l.NewUserData(8);
            Marshal.WriteInt32(p, LuaState.UdMagic);
            Marshal.WriteInt32(p, 4, h);
            l.RawGetInteger(LuaRegistry.Index, state.MetaRef(o.GetType()));
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, h);
            l.Remove(-2);
        }

        // ---- read ------------------------------------------------------------------------------

        internal static bool TryGetHandle(Lua l, int pos, out int handle)
        {
            handle = 0;
            if (l.Type(pos) != LuaType.UserData || l.RawLen(pos) != 8) return false;
            IntPtr p = l.ToUserData(pos);
            if (Marshal.ReadInt32(p) != LuaState.UdMagic) return false;
            handle = Marshal.ReadInt32(p, 4);
            return true;
        }

        /// <summary>The C# object of a userdata; null for anything else.</summary>
        public static object ToObject(IntPtr L, int pos)
        {
            Lua l = Lua.FromIntPtr(L);
            int h;
            return TryGetHandle(l, pos, out h) ? LuaState.Get(L).GetObject(h) : null;
        }

        /// <summary>Any Lua value as C#: numbers as double, functions as LuaFunction, tables as object[].</summary>
        public static object ToVarObject(IntPtr L, int pos)
        {
            return ToVar(Lua.FromIntPtr(L), pos, false);
        }

        internal static object ToVar(Lua l, int pos, bool integersAsLong)
        {
            switch (l.Type(pos))
            {
                case LuaType.Boolean: return l.ToBoolean(pos);
                case LuaType.Number:
                    if (integersAsLong && l.IsInteger(pos)) return l.ToInteger(pos);
                    return l.ToNumber(pos);
                case LuaType.String: return l.ToString(pos, false);
                case LuaType.Function:
                    l.PushCopy(pos);
                    return new LuaFunction(LuaState.Get(l.Handle), l.Ref(LuaRegistry.Index));
                case LuaType.UserData: return ToObject(l.Handle, pos);
                // A table comes back as an object[] built from its array part, so any non-integer
                // keys are dropped. tolua's ToVarObject gives a LuaTable for an ordinary table
                // instead.
                case LuaType.Table: return ToArray(l, pos, typeof(object));
                default: return null;
            }
        }

        public static string ToString(IntPtr L, int pos)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType t = l.Type(pos);
            return t == LuaType.String || t == LuaType.Number ? l.ToString(pos, false) : null;
        }

        public static Vector3 ToVector3(IntPtr L, int pos)
        {
            Lua l = Lua.FromIntPtr(L);
            switch (l.Type(pos))
            {
                case LuaType.Table:
                    return new Vector3(Field(l, pos, "x"), Field(l, pos, "y"), Field(l, pos, "z"));
                case LuaType.UserData:
                    object o = ToObject(L, pos);
                    if (o is Vector3) return (Vector3)o;
                    break;
                case LuaType.Nil:
                case LuaType.None:
                    return Vector3.zero;
            }
            throw TypeError(l, pos, typeof(Vector3));
        }

        static float Field(Lua l, int pos, string name)
        {
            l.PushString(name);
            l.RawGet(pos < 0 ? pos - 1 : pos);
            float v = (float)l.ToNumber(-1);
            l.Pop(1);
            return v;
        }

        public static object[] ToObjectArray(IntPtr L, int pos)
        {
            return (object[])CheckObject(L, pos, typeof(object[]));
        }

        // ---- checks (a failed check throws; the wrap's catch turns it into a Lua error) --------

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException("no overload for method takes '" + n + "' arguments");
        }

        public static string CheckString(IntPtr L, int pos)
        {
            Lua l = Lua.FromIntPtr(L);
            switch (l.Type(pos))
            {
                case LuaType.None:
                case LuaType.Nil: return null;
                case LuaType.String:
                case LuaType.Number: return l.ToString(pos, false);
            }
            throw TypeError(l, pos, typeof(string));
        }

        public static object CheckObject<T>(IntPtr L, int pos) where T : class
        {
            return CheckObject(L, pos, typeof(T));
        }

        /// <summary>The value at pos as a t: userdata whose object is a t, nil for reference types,
        /// and the plain Lua forms of strings, numbers, enums (a number), Vector3, arrays, delegates.</summary>
        public static object CheckObject(IntPtr L, int pos, Type t)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType lt = l.Type(pos);
            int h;
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                if (!t.IsValueType || Nullable.GetUnderlyingType(t) != null) return null;
            }
            else if (TryGetHandle(l, pos, out h))
            {
                object o = LuaState.Get(L).GetObject(h);
                if (o == null || t.IsInstanceOfType(o)) return o;
            }
            else if (t == typeof(object))
            {
                return ToVar(l, pos, false);
            }
            else if (lt == LuaType.Number && (t.IsEnum || IsNumeric(t)))
            {
                return ConvertValue(l.ToNumber(pos), t);
            }
            else if (lt == LuaType.String && t == typeof(string))
            {
                return l.ToString(pos, false);
            }
            else if (lt == LuaType.Boolean && t == typeof(bool))
            {
                return l.ToBoolean(pos);
            }
            else if (lt == LuaType.Table && t == typeof(Vector3))
            {
                return ToVector3(L, pos);
            }
            else if (lt == LuaType.Table && t.IsArray)
            {
                return ToArray(l, pos, t.GetElementType());
            }
            else if (lt == LuaType.Function && (t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t)))
            {
                l.PushCopy(pos);
                var f = new LuaFunction(LuaState.Get(L), l.Ref(LuaRegistry.Index));
                return t == typeof(LuaFunction) ? (object)f : MakeDelegate(t, f);
            }
            else if (lt == LuaType.String && t == typeof(byte[]))
            {
                return l.ToBuffer(pos, false);
            }
            throw TypeError(l, pos, t);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            return (LuaFunction)CheckObject(L, pos, typeof(LuaFunction));
        }

        /// <summary>A Lua function as a C# delegate of type T (or a C# delegate pushed before).</summary>
        public static Delegate CheckDelegate<T>(IntPtr L, int pos)
        {
            return (Delegate)CheckObject(L, pos, typeof(T));
        }

        public static string[] CheckStringArray(IntPtr L, int pos)
        {
            return (string[])CheckObject(L, pos, typeof(string[]));
        }

        public static T[] CheckNumberArray<T>(IntPtr L, int pos) where T : struct
        {
            return (T[])CheckObject(L, pos, typeof(T[]));
        }

        public static byte[] CheckByteBuffer(IntPtr L, int pos)
        {
            object o = CheckObject(L, pos, typeof(object));
            if (o is LuaByteBuffer) return ((LuaByteBuffer)o).buffer;
            return o == null ? null : (byte[])CheckObject(L, pos, typeof(byte[]));
        }

        /// <summary>__tostring of every class: the C# ToString of the object.</summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            try
            {
                object o = ToObject(L, 1);
                LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        // ---- conversions -----------------------------------------------------------------------

        internal static bool IsNumeric(Type t)
        {
            if (t.IsEnum) return false;
            TypeCode c = Type.GetTypeCode(t);
            return c >= TypeCode.Char && c <= TypeCode.Decimal;
        }

        static Array ToArray(Lua l, int pos, Type element)
        {
            int n = l.RawLen(pos);
            Array a = Array.CreateInstance(element, n);
            for (int i = 1; i <= n; i++)
            {
                l.RawGetInteger(pos, i);
                a.SetValue(ConvertValue(ToVar(l, -1, false), element), i - 1);
                l.Pop(1);
            }
            return a;
        }

        /// <summary>A C# value from Lua as type t (Lua numbers arrive as double or long).</summary>
        internal static object ConvertValue(object v, Type t)
        {
            if (t == typeof(void)) return null;
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (v is double && Type.GetTypeCode(t) >= TypeCode.Char && Type.GetTypeCode(t) <= TypeCode.UInt64)
            {
                v = Math.Truncate((double)v);  // as the wraps' (int) casts do: 2.7 -> 2
            }
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(v));
            if (t == typeof(string)) return v.ToString();
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(v, t);
            throw new LuaException("can't convert " + v.GetType().Name + " to " + t.Name);
        }

        internal static LuaException TypeError(Lua l, int pos, Type expected)
        {
            return TypeError(l, pos, expected.Name);
        }

        internal static LuaException TypeError(Lua l, int pos, string expected)
        {
            string got = l.TypeName(l.Type(pos));
            object o = l.Type(pos) == LuaType.UserData ? ToObject(l.Handle, pos) : null;
            if (o != null) got = o.GetType().Name;
            return new LuaException("bad argument #" + pos + " (" + expected + " expected, got " + got + ")");
        }

        // ---- delegates -------------------------------------------------------------------------

        static readonly Dictionary<Type, Func<LuaFunction, Delegate>> factories = new Dictionary<Type, Func<LuaFunction, Delegate>>();
        static readonly ConditionalWeakTable<Delegate, LuaFunction> delegateSources = new ConditionalWeakTable<Delegate, LuaFunction>();

        /// <summary>A delegate of type t whose call runs the Lua function (arguments pushed with Push,
        /// the first result converted to the return type).</summary>
        internal static Delegate MakeDelegate(Type t, LuaFunction f)
        {
            Func<LuaFunction, Delegate> factory;
            lock (factories)
            {
                if (!factories.TryGetValue(t, out factory))
                {
                    MethodInfo invoke = t.GetMethod("Invoke");
                    ParameterExpression fn = Expression.Parameter(typeof(LuaFunction), "f");
                    ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                    Expression body = Expression.Call(typeof(ToLua).GetMethod("InvokeLua", BindingFlags.NonPublic | BindingFlags.Static), fn,
                        Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object)))),
                        Expression.Constant(invoke.ReturnType, typeof(Type)));
                    if (invoke.ReturnType != typeof(void)) body = Expression.Convert(body, invoke.ReturnType);
                    factory = Expression.Lambda<Func<LuaFunction, Delegate>>(Expression.Lambda(t, body, ps), fn).Compile();
                    factories[t] = factory;
                }
            }
            Delegate d = factory(f);
            delegateSources.Add(d, f);
            return d;
        }

        static object InvokeLua(LuaFunction f, object[] args, Type returnType)
        {
            object[] results = f.Call(args);
            return ConvertValue(results.Length > 0 ? results[0] : null, returnType);
        }
    }

    /// <summary>Overload selection in the wraps: does the value at pos (and the next ones) fit these types?</summary>
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return Check(L, pos, typeof(T1));
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return Check(L, pos, typeof(T1)) && Check(L, pos + 1, typeof(T2));
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return Check(L, pos, typeof(T1)) && Check(L, pos + 1, typeof(T2)) && Check(L, pos + 2, typeof(T3));
        }

        /// <summary>Numbers fit numeric types only (not enums: those are userdata), strings fit string,
        /// tables fit Vector3 and arrays, userdata fit when their object is a t, nil fits reference types.</summary>
        public static bool Check(IntPtr L, int pos, Type t)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType lt = l.Type(pos);
            if (t == typeof(object)) return lt != LuaType.None;
            switch (lt)
            {
                case LuaType.Nil: return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
                case LuaType.Number: return ToLua.IsNumeric(t) || t == typeof(string);
                case LuaType.String: return t == typeof(string) || t == typeof(byte[]);
                case LuaType.Boolean: return t == typeof(bool);
                case LuaType.Table: return t == typeof(Vector3) || t.IsArray;
                case LuaType.Function: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaType.UserData:
                    object o = ToLua.ToObject(L, pos);
                    return o == null ? !t.IsValueType : t.IsInstanceOfType(o);
            }
            return false;
        }
    }

    /// <summary>The value at pos as a T (userdata object, or the plain Lua form CheckObject accepts).</summary>
    public static class StackTraits<T>
    {
        public static T Check(IntPtr L, int pos)
        {
            return (T)ToLua.CheckObject(L, pos, typeof(T));
        }
    }
}
