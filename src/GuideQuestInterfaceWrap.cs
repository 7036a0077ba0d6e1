/*
 * Exposes GuideQuestInterface to Lua through tolua. Apart from New, every registered member is
 * static. Because no self is passed, arguments start at slot 1 rather than slot 2. Exeute and
 * CallLua accept two or three arguments and fill a missing third one with null. shareData is a
 * static nested string dictionary that Lua can both read and replace.
 */
using System;
using LuaInterface;

public class GuideQuestInterfaceWrap
{
	public static void Register(LuaState L)
	{
		// The base is System.Object and no __eq is registered, so Lua equality on these wrappers
		// does not use UnityEngine.Object comparison.
		L.BeginClass(typeof(GuideQuestInterface), typeof(System.Object), null);
		L.RegFunction("Exeute", Exeute);
		L.RegFunction("CallLua", CallLua);
		L.RegFunction("DisposeLua", DisposeLua);
		L.RegFunction("InitLua", InitLua);
		L.RegFunction("New", _CreateGuideQuestInterface);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("shareData", get_shareData, set_shareData);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGuideQuestInterface(IntPtr L)
	{
		try
		{
			int gen_param_count = LuaDLL.lua_gettop(L);

			// The constructor takes no arguments; calling New with any argument raises a Lua error
			// rather than ignoring the extras.
			if (gen_param_count == 0)
			{
				GuideQuestInterface gen_ret = new GuideQuestInterface();
				ToLua.PushObject(L, gen_ret);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GuideQuestInterface.New");
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Exeute(IntPtr L)
	{
		try
		{
			int gen_param_count = LuaDLL.lua_gettop(L);

			if (gen_param_count == 2)
			{
				string gen_param0 = ToLua.CheckString(L, 1);
				string gen_param1 = ToLua.CheckString(L, 2);
				// With only two strings on the stack, null is passed as the third argument.
				GuideQuestInterface.Exeute(gen_param0, gen_param1, null);
				return 0;
			}
			else if (gen_param_count == 3)
			{
				string gen_param0 = ToLua.CheckString(L, 1);
				string gen_param1 = ToLua.CheckString(L, 2);
				// ToVarObject accepts any Lua value in slot 3 and converts it to a C# object
				// without a type check.
				object gen_param2 = ToLua.ToVarObject(L, 3);
				GuideQuestInterface.Exeute(gen_param0, gen_param1, gen_param2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GuideQuestInterface.Exeute");
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallLua(IntPtr L)
	{
		try
		{
			int gen_param_count = LuaDLL.lua_gettop(L);

			if (gen_param_count == 2)
			{
				string gen_param0 = ToLua.CheckString(L, 1);
				string gen_param1 = ToLua.CheckString(L, 2);
				// Same two-or-three argument dispatch as Exeute, with null substituted when the
				// third argument is absent.
				GuideQuestInterface.CallLua(gen_param0, gen_param1, null);
				return 0;
			}
			else if (gen_param_count == 3)
			{
				string gen_param0 = ToLua.CheckString(L, 1);
				string gen_param1 = ToLua.CheckString(L, 2);
				object gen_param2 = ToLua.ToVarObject(L, 3);
				GuideQuestInterface.CallLua(gen_param0, gen_param1, gen_param2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: GuideQuestInterface.CallLua");
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisposeLua(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The single argument is a string in slot 1, since there is no self; a non-string
			// raises a Lua error.
			string gen_param0 = ToLua.CheckString(L, 1);
			GuideQuestInterface.DisposeLua(gen_param0);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitLua(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string gen_param0 = ToLua.CheckString(L, 1);
			GuideQuestInterface.InitLua(gen_param0);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shareData(IntPtr L)
	{
		try
		{
			// The getter reads no stack slot because the field is static.
			ToLua.PushSealed(L, GuideQuestInterface.shareData);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shareData(IntPtr L)
	{
		try
		{
			// The new value is read from slot 2, and slot 1 is never read. The value must pass a
			// check for the exact nested Dictionary type, or a Lua error is raised and shareData
			// stays as it was.
			GuideQuestInterface.shareData = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>));
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e);
		}
	}
}
