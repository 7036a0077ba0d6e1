/*
 * Exposes the PointToModel MonoBehaviour to Lua scripts through ToLua. Register builds the Lua
 * class table once per LuaState and maps each Lua name to a static callback. Each callback reads
 * its arguments from the Lua stack, calls the matching PointToModel member, pushes the results and
 * returns how many values it pushed. Every callback wraps its work in try/catch, so a .NET
 * exception becomes a Lua error through toluaL_exception instead of crossing the native boundary.
 * Instance members are reached through the object at stack slot 1. Static members (main, Guiding,
 * GoodsStrArray, QuestModel, cityNameList) never read slot 1, and their setters read only slot 2.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class PointToModelWrap
{
	/// <summary>
	/// All RegFunction and RegVar calls must sit between BeginClass and EndClass, because they fill
	/// the class table that BeginClass opens. MonoBehaviour is given as the base type, so Lua
	/// lookups that this table does not register fall through to the base class bindings.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PointToModel), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetNPCSimpleData", new LuaCSFunction(GetNPCSimpleData));
		L.RegFunction("Search", new LuaCSFunction(Search));
		L.RegFunction("GetSeachName", new LuaCSFunction(GetSeachName));
		L.RegFunction("Search1", new LuaCSFunction(Search1));
		L.RegFunction("SearchMine1", new LuaCSFunction(SearchMine1));
		L.RegFunction("SearchCity1", new LuaCSFunction(SearchCity1));
		L.RegFunction("DestroyArrow", new LuaCSFunction(DestroyArrow));
		L.RegFunction("CreatComingSoonEffect", new LuaCSFunction(CreatComingSoonEffect));
		L.RegFunction("GetTargetDis", new LuaCSFunction(GetTargetDis));
		L.RegFunction("CheckModelQuest", new LuaCSFunction(CheckModelQuest));
		L.RegFunction("GetAllSearchNames", new LuaCSFunction(GetAllSearchNames));
		// Lua's == on two PointToModel values runs op_Equality below instead of comparing the raw
		// userdata.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("main", new LuaCSFunction(get_main), new LuaCSFunction(set_main));
		L.RegVar("arrowPrefab", new LuaCSFunction(get_arrowPrefab), new LuaCSFunction(set_arrowPrefab));
		L.RegVar("markPrefab", new LuaCSFunction(get_markPrefab), new LuaCSFunction(set_markPrefab));
		L.RegVar("arrowDistance", new LuaCSFunction(get_arrowDistance), new LuaCSFunction(set_arrowDistance));
		L.RegVar("GeneratMark", new LuaCSFunction(get_GeneratMark), new LuaCSFunction(set_GeneratMark));
		L.RegVar("Guiding", new LuaCSFunction(get_Guiding), new LuaCSFunction(set_Guiding));
		L.RegVar("GoodsStrArray", new LuaCSFunction(get_GoodsStrArray), new LuaCSFunction(set_GoodsStrArray));
		L.RegVar("QuestModel", new LuaCSFunction(get_QuestModel), new LuaCSFunction(set_QuestModel));
		L.RegVar("lastCityID", new LuaCSFunction(get_lastCityID), new LuaCSFunction(set_lastCityID));
		L.RegVar("effectDic", new LuaCSFunction(get_effectDic), new LuaCSFunction(set_effectDic));
		L.RegVar("effectObj", new LuaCSFunction(get_effectObj), new LuaCSFunction(set_effectObj));
		L.RegVar("cityNameList", new LuaCSFunction(get_cityNameList), new LuaCSFunction(set_cityNameList));
		// Passing null as the setter makes Distance read-only from Lua, so an assignment to it
		// from a script is not bound to any C# code.
		L.RegVar("Distance", new LuaCSFunction(get_Distance), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNPCSimpleData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// luaL_checknumber returns a double, and the int cast truncates toward zero, so 2.9
			// becomes 2 and -1.5 becomes -1.
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			NPCDataElment o = obj.GetNPCSimpleData(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Search(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Boolean o = obj.Search(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3)
			{
				PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
				System.Boolean o = obj.Search(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4)
			{
				PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Boolean o = obj.Search(arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: PointToModel.Search");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSeachName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			// The out argument starts as null and is filled by the call. Its value after the call
			// is pushed as the second return value.
			System.String arg0 = null;
			System.String arg1 = ToLua.CheckString(L, 3);
			System.Boolean o = obj.GetSeachName(out arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			LuaDLL.lua_pushstring(L, arg0);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Search1(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Boolean o = obj.Search1(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3)
			{
				PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
				System.Boolean o = obj.Search1(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4)
			{
				PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Boolean o = obj.Search1(arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: PointToModel.Search1");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SearchMine1(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			UnityEngine.Vector3 arg0;
			System.Boolean o = obj.SearchMine1(out arg0);
			LuaDLL.lua_pushboolean(L, o);
			// ToLua.Push's Vector3 overload hands the struct to Lua by value, so later changes on
			// the Lua side do not reach PointToModel.
			ToLua.Push(L, arg0);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SearchCity1(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// Turns the Lua function in slot 3 into an Action<bool, Vector3>, so SearchCity1 can
			// call back into Lua later with a bool and a position.
			System.Action<System.Boolean,UnityEngine.Vector3> arg1 = (System.Action<System.Boolean,UnityEngine.Vector3>)ToLua.CheckDelegate<System.Action<System.Boolean,UnityEngine.Vector3>>(L, 3);
			System.Boolean o = obj.SearchCity1(arg0,arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DestroyArrow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			obj.DestroyArrow();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreatComingSoonEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// ToVector3 reads the Lua-side vector at slot 3 into a UnityEngine.Vector3 struct.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			obj.CreatComingSoonEffect(arg0,arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTargetDis(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			// The float result is widened to a Lua number by lua_pushnumber.
			System.Single o = obj.GetTargetDis(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckModelQuest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			obj.CheckModelQuest();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAllSearchNames(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PointToModel obj = (PointToModel)ToLua.CheckObject<PointToModel>(L, 1);
			// The returned List<string> is pushed as a userdata reference, so Lua code that edits
			// it changes the same list PointToModel returned.
			System.Collections.Generic.List<System.String> o = obj.GetAllSearchNames();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_main(IntPtr L)
	{
		try
		{
			ToLua.Push(L, PointToModel.main);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_arrowPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((PointToModel)o).arrowPrefab;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrowPrefab on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_markPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((PointToModel)o).markPrefab;
			// PushSealed is used for the GameObject field, while the Transform field above goes
			// through the general Push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index markPrefab on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_arrowDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// The float field is pushed as a Lua number, so Lua sees the same value as a double.
			System.Single ret = ((PointToModel)o).arrowDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrowDistance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GeneratMark(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((PointToModel)o).GeneratMark;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index GeneratMark on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Guiding(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, PointToModel.Guiding);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GoodsStrArray(IntPtr L)
	{
		try
		{
			// The string[] is pushed through the general Push overload. Whether Lua gets a copy or
			// the same array depends on that overload.
			ToLua.Push(L, PointToModel.GoodsStrArray);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_QuestModel(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, PointToModel.QuestModel);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lastCityID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Int32 ret = ((PointToModel)o).lastCityID;
			// lua_pushinteger keeps the int as a Lua integer rather than a floating-point number.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lastCityID on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_effectDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Pushes the dictionary itself as a reference, so entries added or removed from Lua
			// affect the dictionary the component holds.
			System.Collections.Generic.Dictionary<System.String,NPCDataElment> ret = ((PointToModel)o).effectDic;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectDic on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_effectObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((PointToModel)o).effectObj;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectObj on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_cityNameList(IntPtr L)
	{
		try
		{
			// cityNameList is static, so the one list is shared across all instances and pushed
			// without reading slot 1.
			ToLua.PushSealed(L, PointToModel.cityNameList);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Distance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Distance is the one member here with only a getter. Reads go through slot 1 like the
			// other instance fields.
			System.Single ret = ((PointToModel)o).Distance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Distance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_main(IntPtr L)
	{
		try
		{
			PointToModel.main = (PointToModel)ToLua.CheckObject<PointToModel>(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_arrowPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			// The generic CheckObject<Transform> rejects a value of another type with a Lua error
			// before any field is changed.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.arrowPrefab = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrowPrefab on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_markPrefab(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			// This uses the Type-based CheckObject overload instead of the generic one, and it
			// also fails before the assignment if slot 2 holds the wrong type.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.markPrefab = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index markPrefab on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_arrowDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			// The Lua double is narrowed to float, so precision beyond single range or digits is
			// lost before it is stored.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.arrowDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrowDistance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_GeneratMark(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.GeneratMark = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index GeneratMark on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Guiding(IntPtr L)
	{
		try
		{
			// luaL_checkboolean raises a Lua error if slot 2 is not a boolean.
			PointToModel.Guiding = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_GoodsStrArray(IntPtr L)
	{
		try
		{
			// CheckStringArray converts the Lua value in slot 2 into a new string[] and replaces
			// the static reference for all instances.
			PointToModel.GoodsStrArray = ToLua.CheckStringArray(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_QuestModel(IntPtr L)
	{
		try
		{
			// Like Guiding, this replaces a static flag, so the change is seen by every
			// PointToModel at once.
			PointToModel.QuestModel = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lastCityID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			// The Lua number is truncated to int, so 7.8 is stored as 7.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.lastCityID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lastCityID on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_effectDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			// The dictionary must already be a .NET Dictionary<string, NPCDataElment> userdata. A
			// plain Lua table does not match that type, so CheckObject raises an error instead of
			// assigning.
			System.Collections.Generic.Dictionary<System.String,NPCDataElment> arg0 = (System.Collections.Generic.Dictionary<System.String,NPCDataElment>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,NPCDataElment>));
			obj.effectDic = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectDic on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_effectObj(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PointToModel obj = (PointToModel)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.effectObj = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectObj on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_cityNameList(IntPtr L)
	{
		try
		{
			// Replaces the shared static list reference. Code that already holds the old list
			// keeps that old list and does not see the new one.
			PointToModel.cityNameList = (System.Collections.Generic.List<System.String>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<System.String>));
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
