/*
 * Exposes a GPSMgr instance to Lua through tolua. Register declares the class, its three methods
 * and two fields. Each static callback below reads its arguments off the Lua stack, calls the
 * matching GPSMgr member and returns how many values it pushed back. Instance calls expect the
 * GPSMgr object in slot 1, so Lua must call them with a colon. Any exception is turned into a Lua
 * error by toluaL_exception instead of escaping into native code.
 */
using System;
using LuaInterface;

public class GPSMgrWrap
{
	public static void Register(LuaState L)
	{
		// Naming SingletonBehaviour<GPSMgr> as the base links this Lua class to its parent's
		// binding. currentInfo gets a null setter, so Lua can read it but not assign it.
		L.BeginClass(typeof(GPSMgr), typeof(SingletonBehaviour<GPSMgr>), null);
		L.RegFunction("DisposeGps", DisposeGps);
		L.RegFunction("IsFree", IsFree);
		L.RegFunction("FindBuild", FindBuild);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("arrowPrefab", get_arrowPrefab, set_arrowPrefab);
		L.RegVar("currentInfo", get_currentInfo, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisposeGps(IntPtr L)
	{
		try
		{
			// The count includes self, so a call with any extra or missing argument fails here
			// before DisposeGps runs.
			ToLua.CheckArgsCount(L, 1);
			GPSMgr gen_to_be_invoked = (GPSMgr)ToLua.CheckObject<GPSMgr>(L, 1);
			gen_to_be_invoked.DisposeGps();
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GPSMgr gen_to_be_invoked = (GPSMgr)ToLua.CheckObject<GPSMgr>(L, 1);
			bool gen_ret = gen_to_be_invoked.IsFree();
			LuaDLL.lua_pushboolean(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindBuild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GPSMgr gen_to_be_invoked = (GPSMgr)ToLua.CheckObject<GPSMgr>(L, 1);
			gen_to_be_invoked.FindBuild();
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Both operands are fetched untyped and then cast, so a non-Object operand throws and
			// becomes a Lua error. The comparison itself uses UnityEngine.Object's own ==
			// operator.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = obj == obj2;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_arrowPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check: a nil receiver leaves o null, and the cast or field
			// read below throws.
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject gen_ret = ((GPSMgr)o).arrowPrefab;
			ToLua.PushSealed(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			// o is passed along with the message so the raised Lua error can report a nil receiver
			// instead of a bare exception.
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index arrowPrefab on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SearchInfo gen_ret = ((GPSMgr)o).currentInfo;
			ToLua.PushObject(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index currentInfo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_arrowPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GPSMgr gen_to_be_invoked = (GPSMgr)o;
			// The value is type-checked as a GameObject before the field is touched, so a wrong
			// type leaves arrowPrefab unchanged.
			UnityEngine.GameObject gen_value = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			gen_to_be_invoked.arrowPrefab = gen_value;
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index arrowPrefab on a nil value");
		}
	}
}
