// Stand-in for tolua's LuaInterface: LuaDLL, the raw Lua stack calls the wraps make, each a thin call
// on KeraLua's Lua 5.4, plus Lua_Debug (named by LuaDefine.cs). Errors: luaL_throw and
// toluaL_exception leave (ErrTag, message) as the callback's results and the Lua side raises them;
// the luaL_check* calls throw a LuaException that the wrap's catch hands to toluaL_exception.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Lua_Debug
    {
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) { return Lua.FromIntPtr(L).GetTop(); }
        public static void lua_pushnil(IntPtr L) { Lua.FromIntPtr(L).PushNil(); }
        public static void lua_pushboolean(IntPtr L, bool value) { Lua.FromIntPtr(L).PushBoolean(value); }
        public static void lua_pushinteger(IntPtr L, long value) { Lua.FromIntPtr(L).PushInteger(value); }
        public static void lua_pushnumber(IntPtr L, double value) { Lua.FromIntPtr(L).PushNumber(value); }
        public static bool lua_toboolean(IntPtr L, int index) { return Lua.FromIntPtr(L).ToBoolean(index); }
        public static double lua_tonumber(IntPtr L, int index) { return Lua.FromIntPtr(L).ToNumber(index); }

        /// <summary>Null is pushed as nil.</summary>
        public static void lua_pushstring(IntPtr L, string value)
        {
            Lua l = Lua.FromIntPtr(L);
            if (value == null) l.PushNil(); else l.PushString(value);
        }

        /// <summary>A number, or a string that reads as one.</summary>
        public static double luaL_checknumber(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            double? d = l.ToNumberX(index);
            if (d == null) throw ToLua.TypeError(l, index, "number");
            return d.Value;
        }

        /// <summary>Booleans only.</summary>
        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.Type(index) != LuaType.Boolean) throw ToLua.TypeError(l, index, "boolean");
            return l.ToBoolean(index);
        }

        /// <summary>Lua 5.4 has 64-bit integers: an int64 is a plain Lua integer.</summary>
        public static void tolua_pushint64(IntPtr L, long value) { Lua.FromIntPtr(L).PushInteger(value); }

        public static long tolua_checkint64(IntPtr L, int index)
        {
            Lua l = Lua.FromIntPtr(L);
            long? n = l.ToIntegerX(index);
            if (n != null) return n.Value;
            return (long)luaL_checknumber(L, index);
        }

        /// <summary>Ends a callback with a Lua error: use as `return LuaDLL.luaL_throw(L, msg)`.</summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            Lua l = Lua.FromIntPtr(L);
            l.PushLightUserData(LuaState.ErrTag);
            l.PushString(message ?? "error");
            return 2;
        }

        /// <summary>Ends a callback with a Lua error for e: msg when o is null and msg is given
        /// (a getter or setter on a nil object), else the exception's message.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return luaL_throw(L, o == null && msg != null ? msg : e.Message);
        }
    }
}
