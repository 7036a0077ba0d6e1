/*
 * Exposes a GameManager instance to Lua through tolua. Register lists the callable methods and two
 * fields, and each callback below validates the Lua stack, calls the GameManager member and
 * returns the number of values it pushed. Instance methods take self in slot 1. Several methods
 * are overloaded in C#, so their callbacks dispatch on the argument count or slot types, and
 * unmatched shapes raise a Lua error. Methods returning IEnumerator hand the enumerator back to
 * Lua unchanged. Exceptions are converted into Lua errors rather than propagating.
 */
using System;
using LuaInterface;

public class GameManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GameManager), typeof(SingletonBehaviour<GameManager>), null);
		L.RegFunction("OnStartGame", OnStartGame);
		L.RegFunction("OpenLuaMV", OpenLuaMV);
		L.RegFunction("GetLogic", GetLogic);
		L.RegFunction("DoLogic", DoLogic);
		L.RegFunction("IsResourceExtract", IsResourceExtract);
		L.RegFunction("OnExtractResource", OnExtractResource);
		L.RegFunction("CopyFile", CopyFile);
		L.RegFunction("IOCopyFile", IOCopyFile);
		L.RegFunction("UnzipFile", UnzipFile);
		L.RegFunction("HasNetwork", HasNetwork);
		L.RegFunction("PingServer", PingServer);
		L.RegFunction("Log", Log);
		L.RegFunction("ClearLog", ClearLog);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Both fields are registered with getters and setters, so Lua can read and replace mLogic
		// and the OnPingServer callback.
		L.RegVar("mLogic", get_mLogic, set_mLogic);
		L.RegVar("OnPingServer", get_OnPingServer, set_OnPingServer);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnStartGame(IntPtr L)
	{
		try
		{
			// The count of 1 is self alone; any extra argument fails here before OnStartGame runs.
			ToLua.CheckArgsCount(L, 1);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			gen_to_be_invoked.OnStartGame();
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenLuaMV(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			gen_to_be_invoked.OpenLuaMV();
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLogic(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			int gen_ret = gen_to_be_invoked.GetLogic();
			LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoLogic(IntPtr L)
	{
		try
		{
			// DoLogic has two C# overloads, so the stack size and the type in slot 2 pick one at
			// runtime.
			int gen_param_count = LuaDLL.lua_gettop(L);

			// The int test comes first, so a value that passes both checks always goes to the int
			// overload.
			if (gen_param_count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
				// lua_tonumber yields a double, and the cast truncates toward zero, so 2.7 from
				// Lua becomes 2.
				int gen_param0 = (int)LuaDLL.lua_tonumber(L, 2);
				gen_to_be_invoked.DoLogic(gen_param0);
				return 0;
			}
			else if (gen_param_count == 2 && TypeChecker.CheckTypes<StartUpLogic>(L, 2))
			{
				GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
				StartUpLogic gen_param0 = (StartUpLogic)ToLua.ToObject(L, 2);
				gen_to_be_invoked.DoLogic(gen_param0);
				return 0;
			}

			// Reached for any other shape, such as three arguments or a string in slot 2;
			// luaL_throw raises a Lua error instead of returning normally.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GameManager.DoLogic");
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsResourceExtract(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			bool gen_ret = gen_to_be_invoked.IsResourceExtract();
			LuaDLL.lua_pushboolean(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnExtractResource(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			// CheckDelegate turns the Lua function in slot 2 into an Action<int,int>, or raises an
			// error if slot 2 cannot be converted.
			System.Action<int,int> gen_param0 = (System.Action<int,int>)ToLua.CheckDelegate<System.Action<int,int>>(L, 2);
			System.Collections.IEnumerator gen_ret = gen_to_be_invoked.OnExtractResource(gen_param0);
			// This wrapper does not iterate the enumerator; whatever consumes it on the Lua side
			// decides when it runs.
			ToLua.Push(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CopyFile(IntPtr L)
	{
		try
		{
			// CopyFile(self, a, b) has three slots and passes false as the last argument; adding a
			// fourth boolean slot passes it explicitly.
			int gen_param_count = LuaDLL.lua_gettop(L);

			if (gen_param_count == 3)
			{
				GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
				string gen_param0 = ToLua.CheckString(L, 2);
				string gen_param1 = ToLua.CheckString(L, 3);
				System.Collections.IEnumerator gen_ret = gen_to_be_invoked.CopyFile(gen_param0, gen_param1, false);
				ToLua.Push(L, gen_ret);
				return 1;
			}
			else if (gen_param_count == 4)
			{
				GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
				string gen_param0 = ToLua.CheckString(L, 2);
				string gen_param1 = ToLua.CheckString(L, 3);
				// luaL_checkboolean needs an actual boolean in slot 4; any other value raises a
				// Lua error.
				bool gen_param2 = LuaDLL.luaL_checkboolean(L, 4);
				System.Collections.IEnumerator gen_ret = gen_to_be_invoked.CopyFile(gen_param0, gen_param1, gen_param2);
				ToLua.Push(L, gen_ret);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GameManager.CopyFile");
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IOCopyFile(IntPtr L)
	{
		try
		{
			int gen_param_count = LuaDLL.lua_gettop(L);

			// Same count-based dispatch as CopyFile, but IOCopyFile returns nothing, so no value
			// is pushed and 0 is returned.
			if (gen_param_count == 3)
			{
				GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
				string gen_param0 = ToLua.CheckString(L, 2);
				string gen_param1 = ToLua.CheckString(L, 3);
				gen_to_be_invoked.IOCopyFile(gen_param0, gen_param1, false);
				return 0;
			}
			else if (gen_param_count == 4)
			{
				GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
				string gen_param0 = ToLua.CheckString(L, 2);
				string gen_param1 = ToLua.CheckString(L, 3);
				bool gen_param2 = LuaDLL.luaL_checkboolean(L, 4);
				gen_to_be_invoked.IOCopyFile(gen_param0, gen_param1, gen_param2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GameManager.IOCopyFile");
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnzipFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			string gen_param0 = ToLua.CheckString(L, 2);
			// The completion callback in slot 3 must be convertible to a parameterless Action, or
			// the call fails before UnzipFile runs.
			System.Action gen_param1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
			System.Collections.IEnumerator gen_ret = gen_to_be_invoked.UnzipFile(gen_param0, gen_param1);
			ToLua.Push(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasNetwork(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			bool gen_ret = gen_to_be_invoked.HasNetwork();
			LuaDLL.lua_pushboolean(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PingServer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			// The Lua function is passed as a LuaFunction reference, not converted into a C#
			// delegate as in the extract and unzip wrappers.
			LuaInterface.LuaFunction gen_param0 = ToLua.CheckLuaFunction(L, 2);
			// A non-number in slot 3 raises a Lua error, and a fractional value is truncated by
			// the int cast.
			int gen_param1 = (int)LuaDLL.luaL_checknumber(L, 3);
			gen_to_be_invoked.PingServer(gen_param0, gen_param1);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Log(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			string gen_param0 = ToLua.CheckString(L, 2);
			string gen_param1 = ToLua.CheckString(L, 3);
			// The LogType enum is fetched as a boxed object checked against typeof(LogType), then
			// unboxed by the cast.
			UnityEngine.LogType gen_param2 = (UnityEngine.LogType)ToLua.CheckObject(L, 4, typeof(UnityEngine.LogType));
			gen_to_be_invoked.Log(gen_param0, gen_param1, gen_param2);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearLog(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameManager gen_to_be_invoked = (GameManager)ToLua.CheckObject<GameManager>(L, 1);
			gen_to_be_invoked.ClearLog();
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
			// Equality compares by UnityEngine.Object's == operator, and a non-Object operand
			// fails the cast and becomes a Lua error.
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
	static int get_mLogic(IntPtr L)
	{
		object o = null;

		try
		{
			// A nil receiver leaves o null, so the field read throws, and the handler below
			// reports it as indexing mLogic on nil.
			o = ToLua.ToObject(L, 1);
			StartUpLogic gen_ret = ((GameManager)o).mLogic;
			ToLua.Push(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index mLogic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnPingServer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaInterface.LuaFunction gen_ret = ((GameManager)o).OnPingServer;
			ToLua.Push(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index OnPingServer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mLogic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GameManager gen_to_be_invoked = (GameManager)o;
			// The new value must pass a StartUpLogic type check before the field is assigned, so a
			// wrong type leaves mLogic untouched.
			StartUpLogic gen_value = (StartUpLogic)ToLua.CheckObject(L, 2, typeof(StartUpLogic));
			gen_to_be_invoked.mLogic = gen_value;
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index mLogic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnPingServer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			GameManager gen_to_be_invoked = (GameManager)o;
			// Slot 2 must hold a Lua function; the stored reference is replaced wholesale, so any
			// previously stored OnPingServer is no longer held by this field.
			LuaInterface.LuaFunction gen_value = ToLua.CheckLuaFunction(L, 2);
			gen_to_be_invoked.OnPingServer = gen_value;
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index OnPingServer on a nil value");
		}
	}
}
