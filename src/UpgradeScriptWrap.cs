/*
 * Exposes UpgradeScript to Lua through ToLua. Register declares the class and binds its methods
 * and fields to the static callbacks below. Each callback reads its arguments from the Lua stack,
 * with slot 1 holding the UpgradeScript instance and any arguments from slot 2 on. It converts
 * those arguments, calls the matching instance member and returns how many values it pushed back.
 * Methods with two overloads choose one by how many values are on the stack, and every C#
 * exception is turned into a Lua error inside the callback.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UpgradeScriptWrap
{
	/// <summary>
	/// Adds UpgradeScript to the given Lua state as a class whose base is MonoBehaviour, so Lua
	/// lookups that miss here fall through to the base bindings. All RegFunction and RegVar calls
	/// must sit between BeginClass and EndClass, because they attach to whichever class is
	/// currently open. The string names are the ones Lua scripts use, so renaming one breaks those
	/// scripts while the C# still compiles.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UpgradeScript), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("GotoLogin", GotoLogin);
		L.RegFunction("OnClickQuit", OnClickQuit);
		L.RegFunction("ShowPopAskUpdateVersion", ShowPopAskUpdateVersion);
		L.RegFunction("ShowPopAskUpdateResource", ShowPopAskUpdateResource);
		L.RegFunction("StartUpdateResourceTask", StartUpdateResourceTask);
		L.RegFunction("StartUpdateVersionTask", StartUpdateVersionTask);
		L.RegFunction("StartDownloadConfigFile", StartDownloadConfigFile);
		L.RegFunction("StartCheckResource", StartCheckResource);
		L.RegFunction("StartDownloadFile", StartDownloadFile);
		L.RegFunction("ChangeUpgradeUI", ChangeUpgradeUI);
		L.RegFunction("ShowPopView", ShowPopView);
		L.RegFunction("ShowUpgradeUI", ShowUpgradeUI);
		L.RegFunction("ShowDownloadConfigProgress", ShowDownloadConfigProgress);
		L.RegFunction("ShowCheckResourceProgress", ShowCheckResourceProgress);
		// Maps Lua's == onto op_Equality, so two handles are compared as Unity objects rather than
		// by userdata identity; __tostring uses ToLua's generic formatter.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua reads and assignments of these names go
		// straight to the instance's members. The Transform, enum and 64-bit size entries each use
		// a different push and check path below.
		L.RegVar("UpgradeAskUpdateVersion", get_UpgradeAskUpdateVersion, set_UpgradeAskUpdateVersion);
		L.RegVar("UpgradeAskUpdateResource", get_UpgradeAskUpdateResource, set_UpgradeAskUpdateResource);
		L.RegVar("UpgradeDownloadFiles", get_UpgradeDownloadFiles, set_UpgradeDownloadFiles);
		L.RegVar("UpgradeFailed", get_UpgradeFailed, set_UpgradeFailed);
		L.RegVar("UpgradeNoNetwork", get_UpgradeNoNetwork, set_UpgradeNoNetwork);
		L.RegVar("updateType", get_updateType, set_updateType);
		L.RegVar("updateStep", get_updateStep, set_updateStep);
		L.RegVar("ResTotalSize", get_ResTotalSize, set_ResTotalSize);
		L.EndClass();
	}

	/// <summary>
	/// Marks the wrapper as a Lua C function that native code can call. Lua reads its integer
	/// return value as the number of results left on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GotoLogin(IntPtr L)
	{
		try
		{
			// Allows exactly one stack slot, the instance, which a colon call such as
			// obj:GotoLogin() supplies. CheckObject then rejects slot 1 if it does not hold an
			// UpgradeScript, before the method runs.
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.GotoLogin();
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			// Converts any exception from the checks or from the called method into a Lua error
			// carrying its message, so it never crosses the native boundary as a C# exception.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnClickQuit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.OnClickQuit();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowPopAskUpdateVersion(IntPtr L)
	{
		try
		{
			// The stack size picks the overload: 1 means obj:ShowPopAskUpdateVersion() and 2 means
			// one extra number for the int overload. Any other count raises a Lua error with the
			// message below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
				obj.ShowPopAskUpdateVersion();
				return 0;
			}
			else if (count == 2)
			{
				UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
				// luaL_checknumber returns a double, and the cast to Int32 truncates toward zero,
				// so 2.9 becomes 2. A non-number in slot 2 raises a Lua error.
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				obj.ShowPopAskUpdateVersion(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UpgradeScript.ShowPopAskUpdateVersion");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowPopAskUpdateResource(IntPtr L)
	{
		try
		{
			// Uses the same count-based choice as ShowPopAskUpdateVersion: 1 slot for the
			// parameterless overload, 2 for the int overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
				obj.ShowPopAskUpdateResource();
				return 0;
			}
			else if (count == 2)
			{
				UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				obj.ShowPopAskUpdateResource(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UpgradeScript.ShowPopAskUpdateResource");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartUpdateResourceTask(IntPtr L)
	{
		try
		{
			// Like GotoLogin, the Start wrappers accept only the instance and push nothing. All of
			// their effects happen inside the UpgradeScript methods they call.
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.StartUpdateResourceTask();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartUpdateVersionTask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.StartUpdateVersionTask();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartDownloadConfigFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.StartDownloadConfigFile();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartCheckResource(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.StartCheckResource();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartDownloadFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			obj.StartDownloadFile();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeUpgradeUI(IntPtr L)
	{
		try
		{
			// A count of 2 means the instance plus an UpdateStep. A count of 3 adds a number for
			// the two-argument overload. Any other count raises a Lua error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
				// Slot 2 must hold a value that ToLua converts to UpgradeScript.UpdateStep, such
				// as one read through the updateStep getter.
				UpgradeScript.UpdateStep arg0 = (UpgradeScript.UpdateStep)ToLua.CheckObject(L, 2, typeof(UpgradeScript.UpdateStep));
				obj.ChangeUpgradeUI(arg0);
				return 0;
			}
			else if (count == 3)
			{
				UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
				UpgradeScript.UpdateStep arg0 = (UpgradeScript.UpdateStep)ToLua.CheckObject(L, 2, typeof(UpgradeScript.UpdateStep));
				// Narrows the Lua double to single precision before passing it on.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.ChangeUpgradeUI(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UpgradeScript.ChangeUpgradeUI");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowPopView(IntPtr L)
	{
		try
		{
			// Expects two slots, the instance and the Transform to pass along. CheckObject rejects
			// a slot 2 value of another type.
			ToLua.CheckArgsCount(L, 2);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.ShowPopView(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowUpgradeUI(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			// Reads slot 2 as a Lua boolean, raising a Lua error when it holds another type.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ShowUpgradeUI(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowDownloadConfigProgress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			// Requires a UnityEngine.UI.Text component in slot 2 for the method to write into.
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.ShowDownloadConfigProgress(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowCheckResourceProgress(IntPtr L)
	{
		try
		{
			// Follows the same two-slot pattern as ShowDownloadConfigProgress, passing a Text
			// component on to the check-resource variant.
			ToLua.CheckArgsCount(L, 2);
			UpgradeScript obj = (UpgradeScript)ToLua.CheckObject<UpgradeScript>(L, 1);
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.ShowCheckResourceProgress(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Uses ToObject without type checks and then casts. A value that is not a
			// UnityEngine.Object fails the cast and ends in the catch block.
			UnityEngine.Object arg0=(UnityEngine.Object)ToLua.ToObject(L,1);
			UnityEngine.Object arg1=(UnityEngine.Object)ToLua.ToObject(L,2);
			// Unity's overloaded == compares native identity and treats a destroyed object as
			// equal to null, which a plain reference comparison would not do.
			bool o=arg0==arg1;
			LuaDLL.lua_pushboolean(L,o);
			// Returns 1 because exactly one boolean was pushed.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpgradeAskUpdateVersion(IntPtr L)
	{
		// o is declared outside the try so the catch can hand it to toluaL_exception. When o is
		// still null, the error uses the "attempt to index ... on a nil value" text instead of the
		// exception's message.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// A plain cast, so a slot 1 value of another type throws InvalidCastException, which
			// the catch reports.
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform ret = obj.UpgradeAskUpdateVersion;
			// Pushes the Transform through ToLua's object path, so Lua receives the same userdata
			// handle that the setter accepts back.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeAskUpdateVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpgradeAskUpdateResource(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform ret = obj.UpgradeAskUpdateResource;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeAskUpdateResource on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpgradeDownloadFiles(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform ret = obj.UpgradeDownloadFiles;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeDownloadFiles on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpgradeFailed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform ret = obj.UpgradeFailed;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeFailed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpgradeNoNetwork(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform ret = obj.UpgradeNoNetwork;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeNoNetwork on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_updateType(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			// Pushes the enum through ToLua's general Push, the form set_updateType reads back
			// with CheckObject.
			UpgradeScript.UpdateType ret = obj.updateType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index updateType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_updateStep(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			// Pushes updateStep in the same form that ChangeUpgradeUI and set_updateStep accept in
			// slot 2.
			UpgradeScript.UpdateStep ret = obj.updateStep;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index updateStep on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ResTotalSize(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			System.Int64 ret = obj.ResTotalSize;
			// Uses tolua_pushint64 because a Lua double cannot hold every 64-bit value exactly.
			// For example, 2^53 + 1 stored as a double rounds to 2^53.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResTotalSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UpgradeAskUpdateVersion(IntPtr L)
	{
		object o = null;
		try
		{
			// Lua assignment obj.Field = v arrives with the instance in slot 1 and the new value
			// in slot 2. Slot 1 is read without a type check, so a wrong type fails at the cast.
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			// Checks slot 2 against Transform before storing it, so a value of another type raises
			// an error and the field keeps its old value.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.UpgradeAskUpdateVersion = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeAskUpdateVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UpgradeAskUpdateResource(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.UpgradeAskUpdateResource = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeAskUpdateResource on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UpgradeDownloadFiles(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.UpgradeDownloadFiles = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeDownloadFiles on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UpgradeFailed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.UpgradeFailed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeFailed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UpgradeNoNetwork(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.UpgradeNoNetwork = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UpgradeNoNetwork on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_updateType(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			// Converts slot 2 to UpdateType through ToLua's typed check, mirroring how
			// get_updateType pushes it.
			UpgradeScript.UpdateType arg0 = (UpgradeScript.UpdateType)ToLua.CheckObject(L, 2, typeof(UpgradeScript.UpdateType));
			obj.updateType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index updateType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_updateStep(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			// Requires an UpdateStep in slot 2. The new value is what get_updateStep will return
			// afterward.
			UpgradeScript.UpdateStep arg0 = (UpgradeScript.UpdateStep)ToLua.CheckObject(L, 2, typeof(UpgradeScript.UpdateStep));
			obj.updateStep = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index updateStep on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ResTotalSize(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UpgradeScript obj = (UpgradeScript)o;
			// Reads slot 2 as a 64-bit integer, the counterpart of tolua_pushint64 in
			// get_ResTotalSize, so a size above 2^53 round-trips without rounding.
			System.Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.ResTotalSize = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResTotalSize on a nil value");
		}
	}
}
