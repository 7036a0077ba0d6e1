/*
 * Exposes the Unity component TipsManager to Lua. Register runs between BeginClass and EndClass
 * and maps each Lua-visible name to one of the static callbacks below. Each callback reads its
 * arguments from the Lua stack, with index 1 holding the TipsManager instance for instance
 * members, converts them, calls the matching TipsManager member, and returns how many values it
 * pushed back to Lua. Where several argument counts are allowed, the count from lua_gettop picks a
 * branch, and any trailing arguments not supplied get fixed defaults. Exceptions are caught in
 * every callback and turned into Lua errors by toluaL_exception, so none propagate out of the
 * callback.
 */
using System;
using LuaInterface;
using UnityEngine;
using MelvaVo;

public class TipsManagerWrap
{
	/// <summary>
	/// Registers every Lua-visible name for TipsManager on the given state. Each name is bound to a
	/// static callback, so renaming a string here changes what Lua scripts must call.
	/// </summary>
	public static void Register(LuaState L)
	{
		// MonoBehaviour is given as the base type, so Lua lookups that miss on TipsManager can
		// fall back to the base class's registered members.
		L.BeginClass(typeof(TipsManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("HasInstance", new LuaCSFunction(TipsManagerWrap.HasInstance));
		L.RegFunction("Awake", new LuaCSFunction(TipsManagerWrap.Awake));
		L.RegFunction("ShowFocusTips", new LuaCSFunction(TipsManagerWrap.ShowFocusTips));
		L.RegFunction("ShowCommonTips", new LuaCSFunction(TipsManagerWrap.ShowCommonTips));
		L.RegFunction("ShowCommonTips1", new LuaCSFunction(TipsManagerWrap.ShowCommonTips1));
		L.RegFunction("SetCommonTipsLayer", new LuaCSFunction(TipsManagerWrap.SetCommonTipsLayer));
		L.RegFunction("UpdateDigProgress", new LuaCSFunction(TipsManagerWrap.UpdateDigProgress));
		L.RegFunction("ShowEnergy", new LuaCSFunction(TipsManagerWrap.ShowEnergy));
		L.RegFunction("ShowMyEnergy", new LuaCSFunction(TipsManagerWrap.ShowMyEnergy));
		L.RegFunction("ShowXp", new LuaCSFunction(TipsManagerWrap.ShowXp));
		L.RegFunction("ShowOrHide", new LuaCSFunction(TipsManagerWrap.ShowOrHide));
		L.RegFunction("World2DToUIPoint", new LuaCSFunction(TipsManagerWrap.World2DToUIPoint));
		// Lua's __eq is routed to op_Equality, so == in Lua follows UnityEngine.Object equality
		// rules rather than raw reference identity.
		L.RegFunction("__eq", new LuaCSFunction(TipsManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// update has both a getter and a setter and is per-instance; Instance below gets a null
		// setter and is therefore read-only from Lua; Memory is static and writable.
		L.RegVar("update", new LuaCSFunction(TipsManagerWrap.get_update), new LuaCSFunction(TipsManagerWrap.set_update));
		L.RegVar("Instance", new LuaCSFunction(TipsManagerWrap.get_Instance), null);
		L.RegVar("Memory", new LuaCSFunction(TipsManagerWrap.get_Memory), new LuaCSFunction(TipsManagerWrap.set_Memory));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a native callback, which ahead-of-time compiled
	/// platforms need before a managed method can be handed to native Lua code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HasInstance(IntPtr L)
	{
		int result;
		try
		{
			// Exactly zero arguments are accepted, so Lua must call this with dot syntax; colon
			// syntax would pass self and fail the count check.
			ToLua.CheckArgsCount(L, 0);
			bool b = TipsManager.HasInstance();
			LuaDLL.lua_pushboolean(L, b);
			// Returning 1 tells Lua that one value, the boolean, was pushed.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Awake(IntPtr L)
	{
		int result;
		try
		{
			// Only self is accepted, so this lets Lua run the component's Awake directly, in
			// addition to any call Unity makes itself.
			ToLua.CheckArgsCount(L, 1);
			TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
			tipsManager.Awake();
			// Zero results: the call has side effects only and returns nothing to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowFocusTips(IntPtr L)
	{
		int result;
		try
		{
			// The argument count, including self, selects the overload. For example,
			// mgr:ShowFocusTips("hi") gives 2, which reaches ShowFocusTips("hi", true).
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				// With only self supplied, the text defaults to an empty string and the button
				// flag defaults to true.
				tipsManager.ShowFocusTips("", true);
				result = 0;
			}
			else if (num == 2)
			{
				TipsManager tipsManager2 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				tipsManager2.ShowFocusTips(text, true);
				result = 0;
			}
			else if (num == 3)
			{
				TipsManager tipsManager3 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text2 = ToLua.CheckString(L, 2);
				bool isShowButton = LuaDLL.luaL_checkboolean(L, 3);
				tipsManager3.ShowFocusTips(text2, isShowButton);
				result = 0;
			}
			else
			{
				// Any count outside 1 to 3 raises a Lua error that names the method instead of
				// calling it.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TipsManager.ShowFocusTips");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowCommonTips(IntPtr L)
	{
		int result;
		try
		{
			// Between 1 and 12 arguments are accepted. Each extra argument fills the next
			// parameter in order, and every parameter after it keeps a fixed default: empty
			// strings, null actions, true for the four flags and 0 for the final int.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				tipsManager.ShowCommonTips("", "", null, null, "", "", true, true, true, true, 0);
				result = 0;
			}
			else if (num == 2)
			{
				TipsManager tipsManager2 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				tipsManager2.ShowCommonTips(text, "", null, null, "", "", true, true, true, true, 0);
				result = 0;
			}
			else if (num == 3)
			{
				TipsManager tipsManager3 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text2 = ToLua.CheckString(L, 2);
				string text3 = ToLua.CheckString(L, 3);
				tipsManager3.ShowCommonTips(text2, text3, null, null, "", "", true, true, true, true, 0);
				result = 0;
			}
			else if (num == 4)
			{
				TipsManager tipsManager4 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text4 = ToLua.CheckString(L, 2);
				string text5 = ToLua.CheckString(L, 3);
				// CheckDelegate converts the Lua value at index 4 into a C# Action, so a Lua
				// function passed here can be invoked later from C#.
				Action action = (Action)ToLua.CheckDelegate<Action>(L, 4);
				tipsManager4.ShowCommonTips(text4, text5, action, null, "", "", true, true, true, true, 0);
				result = 0;
			}
			else if (num == 5)
			{
				TipsManager tipsManager5 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text6 = ToLua.CheckString(L, 2);
				string text7 = ToLua.CheckString(L, 3);
				Action action2 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action3 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				tipsManager5.ShowCommonTips(text6, text7, action2, action3, "", "", true, true, true, true, 0);
				result = 0;
			}
			else if (num == 6)
			{
				TipsManager tipsManager6 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text8 = ToLua.CheckString(L, 2);
				string text9 = ToLua.CheckString(L, 3);
				Action action4 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action5 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text10 = ToLua.CheckString(L, 6);
				tipsManager6.ShowCommonTips(text8, text9, action4, action5, text10, "", true, true, true, true, 0);
				result = 0;
			}
			else if (num == 7)
			{
				TipsManager tipsManager7 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text11 = ToLua.CheckString(L, 2);
				string text12 = ToLua.CheckString(L, 3);
				Action action6 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action7 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text13 = ToLua.CheckString(L, 6);
				string text14 = ToLua.CheckString(L, 7);
				tipsManager7.ShowCommonTips(text11, text12, action6, action7, text13, text14, true, true, true, true, 0);
				result = 0;
			}
			else if (num == 8)
			{
				TipsManager tipsManager8 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text15 = ToLua.CheckString(L, 2);
				string text16 = ToLua.CheckString(L, 3);
				Action action8 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action9 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text17 = ToLua.CheckString(L, 6);
				string text18 = ToLua.CheckString(L, 7);
				// At this count the eighth argument is read as a boolean, and the three remaining
				// flags stay true and the int stays 0. ShowCommonTips1 reads its eighth argument
				// as a number instead.
				bool tipsType = LuaDLL.luaL_checkboolean(L, 8);
				tipsManager8.ShowCommonTips(text15, text16, action8, action9, text17, text18, tipsType, true, true, true, 0);
				result = 0;
			}
			else if (num == 9)
			{
				TipsManager tipsManager9 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text19 = ToLua.CheckString(L, 2);
				string text20 = ToLua.CheckString(L, 3);
				Action action10 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action11 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text21 = ToLua.CheckString(L, 6);
				string text22 = ToLua.CheckString(L, 7);
				bool tipsType2 = LuaDLL.luaL_checkboolean(L, 8);
				bool isShowClose = LuaDLL.luaL_checkboolean(L, 9);
				tipsManager9.ShowCommonTips(text19, text20, action10, action11, text21, text22, tipsType2, isShowClose, true, true, 0);
				result = 0;
			}
			else if (num == 10)
			{
				TipsManager tipsManager10 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text23 = ToLua.CheckString(L, 2);
				string text24 = ToLua.CheckString(L, 3);
				Action action12 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action13 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text25 = ToLua.CheckString(L, 6);
				string text26 = ToLua.CheckString(L, 7);
				bool tipsType3 = LuaDLL.luaL_checkboolean(L, 8);
				bool isShowClose2 = LuaDLL.luaL_checkboolean(L, 9);
				bool isShowCd = LuaDLL.luaL_checkboolean(L, 10);
				tipsManager10.ShowCommonTips(text23, text24, action12, action13, text25, text26, tipsType3, isShowClose2, isShowCd, true, 0);
				result = 0;
			}
			else if (num == 11)
			{
				TipsManager tipsManager11 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text27 = ToLua.CheckString(L, 2);
				string text28 = ToLua.CheckString(L, 3);
				Action action14 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action15 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text29 = ToLua.CheckString(L, 6);
				string text30 = ToLua.CheckString(L, 7);
				bool tipsType4 = LuaDLL.luaL_checkboolean(L, 8);
				bool isShowClose3 = LuaDLL.luaL_checkboolean(L, 9);
				bool isShowCd2 = LuaDLL.luaL_checkboolean(L, 10);
				bool isShowShare = LuaDLL.luaL_checkboolean(L, 11);
				tipsManager11.ShowCommonTips(text27, text28, action14, action15, text29, text30, tipsType4, isShowClose3, isShowCd2, isShowShare, 0);
				result = 0;
			}
			else if (num == 12)
			{
				TipsManager tipsManager12 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text31 = ToLua.CheckString(L, 2);
				string text32 = ToLua.CheckString(L, 3);
				Action action16 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action17 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text33 = ToLua.CheckString(L, 6);
				string text34 = ToLua.CheckString(L, 7);
				bool tipsType5 = LuaDLL.luaL_checkboolean(L, 8);
				bool isShowClose4 = LuaDLL.luaL_checkboolean(L, 9);
				bool isShowCd3 = LuaDLL.luaL_checkboolean(L, 10);
				bool isShowShare2 = LuaDLL.luaL_checkboolean(L, 11);
				// luaL_checknumber returns a double, and the cast truncates toward zero. For
				// example, 2.9 becomes 2 and -1.5 becomes -1.
				int num2 = (int)LuaDLL.luaL_checknumber(L, 12);
				tipsManager12.ShowCommonTips(text31, text32, action16, action17, text33, text34, tipsType5, isShowClose4, isShowCd3, isShowShare2, num2);
				result = 0;
			}
			else
			{
				// A call with no arguments at all, or with more than 12, ends here with a Lua
				// error.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TipsManager.ShowCommonTips");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowCommonTips1(IntPtr L)
	{
		int result;
		try
		{
			// Accepts 1 to 8 arguments. Missing strings default to empty, missing actions to null,
			// and the final int to 0.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				tipsManager.ShowCommonTips1("", "", null, null, "", "", 0);
				result = 0;
			}
			else if (num == 2)
			{
				TipsManager tipsManager2 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text = ToLua.CheckString(L, 2);
				tipsManager2.ShowCommonTips1(text, "", null, null, "", "", 0);
				result = 0;
			}
			else if (num == 3)
			{
				TipsManager tipsManager3 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text2 = ToLua.CheckString(L, 2);
				string text3 = ToLua.CheckString(L, 3);
				tipsManager3.ShowCommonTips1(text2, text3, null, null, "", "", 0);
				result = 0;
			}
			else if (num == 4)
			{
				TipsManager tipsManager4 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text4 = ToLua.CheckString(L, 2);
				string text5 = ToLua.CheckString(L, 3);
				Action action = (Action)ToLua.CheckDelegate<Action>(L, 4);
				tipsManager4.ShowCommonTips1(text4, text5, action, null, "", "", 0);
				result = 0;
			}
			else if (num == 5)
			{
				TipsManager tipsManager5 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text6 = ToLua.CheckString(L, 2);
				string text7 = ToLua.CheckString(L, 3);
				Action action2 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action3 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				tipsManager5.ShowCommonTips1(text6, text7, action2, action3, "", "", 0);
				result = 0;
			}
			else if (num == 6)
			{
				TipsManager tipsManager6 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text8 = ToLua.CheckString(L, 2);
				string text9 = ToLua.CheckString(L, 3);
				Action action4 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action5 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text10 = ToLua.CheckString(L, 6);
				tipsManager6.ShowCommonTips1(text8, text9, action4, action5, text10, "", 0);
				result = 0;
			}
			else if (num == 7)
			{
				TipsManager tipsManager7 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text11 = ToLua.CheckString(L, 2);
				string text12 = ToLua.CheckString(L, 3);
				Action action6 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action7 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text13 = ToLua.CheckString(L, 6);
				string text14 = ToLua.CheckString(L, 7);
				tipsManager7.ShowCommonTips1(text11, text12, action6, action7, text13, text14, 0);
				result = 0;
			}
			else if (num == 8)
			{
				TipsManager tipsManager8 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				string text15 = ToLua.CheckString(L, 2);
				string text16 = ToLua.CheckString(L, 3);
				Action action8 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				Action action9 = (Action)ToLua.CheckDelegate<Action>(L, 5);
				string text17 = ToLua.CheckString(L, 6);
				string text18 = ToLua.CheckString(L, 7);
				// The Lua number is truncated to int before the call, so 3.7 passes 3.
				int tipsType = (int)LuaDLL.luaL_checknumber(L, 8);
				tipsManager8.ShowCommonTips1(text15, text16, action8, action9, text17, text18, tipsType);
				result = 0;
			}
			else
			{
				// Any count outside 1 to 8 raises a Lua error that names this method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TipsManager.ShowCommonTips1");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCommonTipsLayer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
			bool isInFront = LuaDLL.luaL_checkboolean(L, 2);
			tipsManager.SetCommonTipsLayer(isInFront);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateDigProgress(IntPtr L)
	{
		int result;
		try
		{
			// Only 7 or 8 arguments are accepted. The eighth, a completion flag, defaults to false
			// when omitted.
			int num = LuaDLL.lua_gettop(L);
			if (num == 7)
			{
				TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				// The three hit and id values are truncated from Lua numbers to int.
				int curBlockId = (int)LuaDLL.luaL_checknumber(L, 2);
				int remainHit = (int)LuaDLL.luaL_checknumber(L, 3);
				int curMaxHit = (int)LuaDLL.luaL_checknumber(L, 4);
				// The rare value is narrowed from double to float, so very precise Lua numbers may
				// lose digits.
				float rareNum = (float)LuaDLL.luaL_checknumber(L, 5);
				// Argument 6 is converted to a Vector3 with ToVector3, without the type checks
				// used by the Check calls around it.
				Vector3 vector = ToLua.ToVector3(L, 6);
				// StackTraits performs the checked conversion of argument 7 into ItemData.
				ItemData itemData = StackTraits<ItemData>.Check(L, 7);
				tipsManager.UpdateDigProgress(curBlockId, remainHit, curMaxHit, rareNum, vector, itemData, false);
				result = 0;
			}
			else if (num == 8)
			{
				TipsManager tipsManager2 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				int curBlockId2 = (int)LuaDLL.luaL_checknumber(L, 2);
				int remainHit2 = (int)LuaDLL.luaL_checknumber(L, 3);
				int curMaxHit2 = (int)LuaDLL.luaL_checknumber(L, 4);
				float rareNum2 = (float)LuaDLL.luaL_checknumber(L, 5);
				Vector3 vector2 = ToLua.ToVector3(L, 6);
				ItemData itemData2 = StackTraits<ItemData>.Check(L, 7);
				bool bCompleted = LuaDLL.luaL_checkboolean(L, 8);
				tipsManager2.UpdateDigProgress(curBlockId2, remainHit2, curMaxHit2, rareNum2, vector2, itemData2, bCompleted);
				result = 0;
			}
			else
			{
				// Six or fewer, or nine or more, arguments raise a Lua error.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TipsManager.UpdateDigProgress");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowEnergy(IntPtr L)
	{
		int result;
		try
		{
			// Exactly three values are required: self, an amount and a UI position.
			ToLua.CheckArgsCount(L, 3);
			TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
			// A fractional amount is truncated, so 10.6 passes 10.
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			Vector3 uiPosition = ToLua.ToVector3(L, 3);
			tipsManager.ShowEnergy(num, uiPosition);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowMyEnergy(IntPtr L)
	{
		int result;
		try
		{
			// Three arguments call ShowMyEnergy with the scale flag false; a fourth argument
			// supplies that flag explicitly.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				int num2 = (int)LuaDLL.luaL_checknumber(L, 2);
				Vector3 vector = ToLua.ToVector3(L, 3);
				tipsManager.ShowMyEnergy(num2, vector, false);
				result = 0;
			}
			else if (num == 4)
			{
				TipsManager tipsManager2 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				int num3 = (int)LuaDLL.luaL_checknumber(L, 2);
				Vector3 vector2 = ToLua.ToVector3(L, 3);
				bool bScale = LuaDLL.luaL_checkboolean(L, 4);
				tipsManager2.ShowMyEnergy(num3, vector2, bScale);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TipsManager.ShowMyEnergy");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowXp(IntPtr L)
	{
		int result;
		try
		{
			// Requires self plus one number. The number is truncated to int before it reaches
			// ShowXp.
			ToLua.CheckArgsCount(L, 2);
			TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			tipsManager.ShowXp(num);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowOrHide(IntPtr L)
	{
		int result;
		try
		{
			// With two arguments the single-parameter form of ShowOrHide is used, so whatever
			// default that form applies takes effect; a third argument passes the show flag
			// explicitly.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				// The second argument is checked as a TipsType value, which is how Lua passes the
				// enum across.
				TipsType tipsType = (TipsType)ToLua.CheckObject(L, 2, typeof(TipsType));
				tipsManager.ShowOrHide(tipsType);
				result = 0;
			}
			else if (num == 3)
			{
				TipsManager tipsManager2 = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
				TipsType tipsType2 = (TipsType)ToLua.CheckObject(L, 2, typeof(TipsType));
				bool isShowOrHide = LuaDLL.luaL_checkboolean(L, 3);
				tipsManager2.ShowOrHide(tipsType2, isShowOrHide);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TipsManager.ShowOrHide");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int World2DToUIPoint(IntPtr L)
	{
		int result;
		try
		{
			// Requires self and a vector, and returns one converted Vector3 to Lua.
			ToLua.CheckArgsCount(L, 2);
			TipsManager tipsManager = (TipsManager)ToLua.CheckObject<TipsManager>(L, 1);
			Vector3 vector = ToLua.ToVector3(L, 2);
			Vector3 obj = tipsManager.World2DToUIPoint(vector);
			// The result is pushed as a Vector3 value, and result = 1 reports that single return
			// value.
			ToLua.Push(L, obj);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Both operands must be UnityEngine.Object. Any other userdata fails the cast, and the catch
	/// turns that failure into a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, under which a destroyed component
			// compares equal to null.
			bool b = x == y;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_update(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to toluaL_exception, which can
		// then report indexing a nil value when the instance is missing.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// If index 1 is nil, obj is null and reading update throws, which leads to the
			// nil-index message in the catch.
			Action d = ((TipsManager)obj).update;
			// The cast to Delegate selects the push overload for delegates, so Lua receives the
			// Action itself.
			ToLua.Push(L, (Delegate)d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index update on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			// Instance is static, so no stack arguments are read. The cast selects the
			// UnityEngine.Object push overload.
			ToLua.Push(L, (UnityEngine.Object)TipsManager.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Memory(IntPtr L)
	{
		int result;
		try
		{
			// Memory is a static string pushed as a Lua string; self is not needed.
			LuaDLL.lua_pushstring(L, TipsManager.Memory);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_update(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TipsManager tipsManager = (TipsManager)obj;
			// The Lua function at index 2 is converted to an Action and replaces any previous
			// update delegate rather than being added to it.
			Action update = (Action)ToLua.CheckDelegate<Action>(L, 2);
			tipsManager.update = update;
			result = 0;
		}
		catch (Exception e)
		{
			// As in the getter, passing obj lets the error report indexing update on a nil
			// instance.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index update on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Memory(IntPtr L)
	{
		int result;
		try
		{
			// The new value is read from index 2 and must be a string; index 1 is not read,
			// because Memory is static.
			TipsManager.Memory = ToLua.CheckString(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
