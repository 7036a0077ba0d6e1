/*
 * Exposes the USER class to Lua scripts by registering a class table with methods, a constructor,
 * a tostring hook, read/write or read-only properties and one constant. Each callback follows the
 * same path: it reads its receiver and arguments from the Lua stack by position, checks or casts
 * them to the C# types, calls the USER member, pushes any result back, and returns how many values
 * it pushed. No callback stores state of its own; everything read or written lives on the USER
 * instance found at stack index 1. Any C# exception is caught and turned into a Lua error before
 * control returns to native code.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

/// <summary>
/// All members are static callbacks plus one registration method, so the class needs no instance
/// and can be shared by every Lua state that calls Register.
/// </summary>
public class USERWrap
{
	/// <summary>
	/// Must run against a LuaState before any script touches USER. Every RegFunction, RegVar and
	/// RegConstant call attaches to the class opened by BeginClass, so they have to stay between
	/// BeginClass and EndClass. typeof(object) is given as the base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(USER), typeof(object));
		L.RegFunction("SetValue", SetValue);
		L.RegFunction("SetTriviaSaveQuestion", SetTriviaSaveQuestion);
		L.RegFunction("GetTriviaSaveQuestion", GetTriviaSaveQuestion);
		L.RegFunction("DeleteTriviaQuestion", DeleteTriviaQuestion);
		L.RegFunction("CheckValidity", CheckValidity);
		// Lua's USER.New goes to _CreateUSER, which picks a constructor overload by counting the
		// arguments on the stack.
		L.RegFunction("New", _CreateUSER);
		// tostring() on a USER is handled by the library's generic op_ToString rather than by a
		// wrapper defined here.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, and the property name Lua sees is the first
		// argument, which matches the C# member name here.
		L.RegVar("gameData", get_gameData, set_gameData);
		L.RegVar("relation", get_relation, set_relation);
		L.RegVar("lastRememberTime", get_lastRememberTime, set_lastRememberTime);
		L.RegVar("password", get_password, set_password);
		// Lua sees the literal 1 that is fixed at registration time. It is not read from USER at
		// run time, so changing the C# constant would not change what scripts see unless this line
		// changes too.
		L.RegConstant("MAX_REMEMBER_TIME", 1);
		L.RegVar("saveTriviaQuestionDic", get_saveTriviaQuestionDic, set_saveTriviaQuestionDic);
		L.RegVar("LoginLocalTime", get_LoginLocalTime, set_LoginLocalTime);
		L.RegVar("isBrDemo", get_isBrDemo, set_isBrDemo);
		// A null setter makes this property readable from Lua with no assignment path in the
		// binding. The same pattern applies to isLimitVBGame and GetLanguage below.
		L.RegVar("isGuestMode", get_isGuestMode, null);
		L.RegVar("admin_group_name", get_admin_group_name, set_admin_group_name);
		L.RegVar("ForceChangeNickName", get_ForceChangeNickName, set_ForceChangeNickName);
		L.RegVar("VillageName", get_VillageName, set_VillageName);
		L.RegVar("isDeveloper", get_isDeveloper, set_isDeveloper);
		L.RegVar("isLimitVBGame", get_isLimitVBGame, null);
		L.RegVar("ID", get_ID, set_ID);
		L.RegVar("AgentCode", get_AgentCode, set_AgentCode);
		L.RegVar("Login_Times", get_Login_Times, set_Login_Times);
		L.RegVar("Login_Name", get_Login_Name, set_Login_Name);
		L.RegVar("Nickname", get_Nickname, set_Nickname);
		L.RegVar("Token", get_Token, set_Token);
		// Though named like a method, GetLanguage is registered as a read-only property, so Lua
		// reads it as user.GetLanguage without a call.
		L.RegVar("GetLanguage", get_GetLanguage, null);
		L.RegVar("Sever_Time", get_Sever_Time, set_Sever_Time);
		L.RegVar("Socket", get_Socket, set_Socket);
		L.RegVar("ZenretecEnglish", get_ZenretecEnglish, set_ZenretecEnglish);
		L.RegVar("ZenretecChat", get_ZenretecChat, set_ZenretecChat);
		L.RegVar("ZenretecCreate", get_ZenretecCreate, set_ZenretecCreate);
		L.RegVar("ZenretecConnect", get_ZenretecConnect, set_ZenretecConnect);
		L.RegVar("TriviaCrack", get_TriviaCrack, set_TriviaCrack);
		L.RegVar("VoiceChatEnable", get_VoiceChatEnable, set_VoiceChatEnable);
		L.EndClass();
	}

	/// <summary>
	/// Native Lua calls these static methods through function pointers. The attribute marks each
	/// one as a LuaCSFunction callback so ahead-of-time compiled runtimes can produce the native
	/// entry point.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUSER(IntPtr L)
	{
		try
		{
			// With no receiver on the stack, the count is exactly the number of constructor
			// arguments. For example, USER.New() gives 0 and uses the default constructor, and
			// USER.New(name, data) gives 2. A count of 1 or 3 matches neither branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				USER obj = new USER();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				string name = ToLua.CheckString(L, 1);
				// Argument 2 must be a USER.Data, and CheckObject rejects any other type before
				// the constructor runs.
				USER.Data data = (USER.Data)ToLua.CheckObject<USER.Data>(L, 2);
				USER obj = new USER(name, data);
				ToLua.PushObject(L, obj);
				return 1;
			}
			// Reached for any argument count other than 0 or 2, and raises a Lua error naming
			// USER.New instead of returning a value.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: USER.New");
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error so it is never left to unwind through the
			// native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetValue(IntPtr L)
	{
		try
		{
			// For a colon call, the count includes the USER receiver at index 1. So
			// user:SetValue("k", data) gives 3, and user:SetValue("k", data, rel, game) gives 5.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
				string str = ToLua.CheckString(L, 2);
				USER.Data arg0 = (USER.Data)ToLua.CheckObject<USER.Data>(L, 3);
				// Arguments the script leaves out are passed as null. For example, a count of 3
				// calls SetValue(str, data, null, null), so USER.SetValue must accept null for the
				// relation and game-data parameters.
				obj.SetValue(str, arg0, null, null);
				return 0;
			}
			else if (count == 4)
			{
				USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
				string str = ToLua.CheckString(L, 2);
				USER.Data arg0 = (USER.Data)ToLua.CheckObject<USER.Data>(L, 3);
				USER.Relation arg1 = (USER.Relation)ToLua.CheckObject<USER.Relation>(L, 4);
				// With a count of 4, only the game-data argument is missing, so it alone is passed
				// as null.
				obj.SetValue(str, arg0, arg1, null);
				return 0;
			}
			else if (count == 5)
			{
				USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
				string str = ToLua.CheckString(L, 2);
				USER.Data arg0 = (USER.Data)ToLua.CheckObject<USER.Data>(L, 3);
				USER.Relation arg1 = (USER.Relation)ToLua.CheckObject<USER.Relation>(L, 4);
				USER.GameData arg2 = (USER.GameData)ToLua.CheckObject<USER.GameData>(L, 5);
				obj.SetValue(str, arg0, arg1, arg2);
				return 0;
			}
			// Counts below 3 or above 5 land here, which also covers a call made with a dot
			// instead of a colon, since the receiver is then missing from the stack.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: USER.SetValue");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTriviaSaveQuestion(IntPtr L)
	{
		try
		{
			// Requires exactly three stack slots: the receiver, the integer key and the question
			// object.
			ToLua.CheckArgsCount(L, 3);
			USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
			// luaL_checknumber yields a double, and the cast to int drops the fraction toward
			// zero. For example, 2.9 and 2.1 both become key 2, so scripts should pass whole
			// numbers.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			USER.TriviaSaveQuestion arg1 = (USER.TriviaSaveQuestion)ToLua.CheckObject<USER.TriviaSaveQuestion>(L, 3);
			obj.SetTriviaSaveQuestion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTriviaSaveQuestion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The result of GetTriviaSaveQuestion for that key is pushed as is, and the wrapper
			// returns 1 because exactly one value goes back to Lua.
			USER.TriviaSaveQuestion o = obj.GetTriviaSaveQuestion(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DeleteTriviaQuestion(IntPtr L)
	{
		try
		{
			// Exactly two slots: the receiver and the key to delete. The key is truncated to int
			// the same way as in SetTriviaSaveQuestion.
			ToLua.CheckArgsCount(L, 2);
			USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.DeleteTriviaQuestion(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckValidity(IntPtr L)
	{
		try
		{
			// Only the receiver is expected. CheckValidity returns nothing to Lua, so the wrapper
			// pushes nothing and returns 0.
			ToLua.CheckArgsCount(L, 1);
			USER obj = (USER)ToLua.CheckObject<USER>(L, 1);
			obj.CheckValidity();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gameData(IntPtr L)
	{
		// o is declared outside the try so the catch can hand the receiver, which is null if index
		// 1 held nil, to the error handler along with the nil-index message. Every getter and
		// setter below uses this pattern.
		object o = null;

		try
		{
			// ToObject does no type check, unlike CheckObject. A receiver of the wrong type fails
			// at the cast on the next line, and a nil receiver fails when the member is read.
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			USER.GameData ret = obj.gameData;
			// Reference-type results go back through PushObject, while the primitive getters below
			// use the matching LuaDLL push for their type.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gameData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_relation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			USER.Relation ret = obj.relation;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index relation on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lastRememberTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			System.DateTime ret = obj.lastRememberTime;
			// DateTime is a struct, so it is pushed with PushValue instead of PushObject.
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lastRememberTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_password(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.password;
			// Strings use lua_pushstring directly.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index password on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_saveTriviaQuestionDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			Dictionary<int,USER.TriviaSaveQuestion> ret = obj.saveTriviaQuestionDic;
			// The dictionary keyed by int is pushed with PushSealed, the same call shape as the
			// other object pushes but a different library entry point.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index saveTriviaQuestionDic on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LoginLocalTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			double ret = obj.LoginLocalTime;
			// A double maps directly onto a Lua number, so no conversion step is needed.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LoginLocalTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isBrDemo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			bool ret = obj.isBrDemo;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isBrDemo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isGuestMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			bool ret = obj.isGuestMode;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isGuestMode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_admin_group_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.admin_group_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index admin_group_name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ForceChangeNickName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			int ret = obj.ForceChangeNickName;
			// Int properties are pushed with lua_pushinteger. The matching setter reads them back
			// through luaL_checknumber and a truncating cast.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ForceChangeNickName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_VillageName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.VillageName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index VillageName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isDeveloper(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			bool ret = obj.isDeveloper;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDeveloper on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isLimitVBGame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			bool ret = obj.isLimitVBGame;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLimitVBGame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			int ret = obj.ID;
			// The ID read here is the same int field that set_ID writes after truncating whatever
			// number the script assigned.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ID on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AgentCode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.AgentCode;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AgentCode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Login_Times(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			int ret = obj.Login_Times;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Login_Times on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Login_Name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.Login_Name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Login_Name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Nickname(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.Nickname;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Nickname on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Token(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.Token;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Token on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GetLanguage(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			FenreLin.AppLanguage ret = obj.GetLanguage;
			// The enum value goes through the generic ToLua.Push overload, which picks the
			// encoding for this enum type.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index GetLanguage on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Sever_Time(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			double ret = obj.Sever_Time;
			// Read as a double, so fractional values set from Lua come back unchanged.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Sever_Time on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Socket(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.Socket;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Socket on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ZenretecEnglish(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.ZenretecEnglish;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecEnglish on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ZenretecChat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.ZenretecChat;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecChat on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ZenretecCreate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.ZenretecCreate;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecCreate on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ZenretecConnect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string ret = obj.ZenretecConnect;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecConnect on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TriviaCrack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Like the other string getters, this reads a string member and pushes it with
			// lua_pushstring.
			string ret = obj.TriviaCrack;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TriviaCrack on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_VoiceChatEnable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			int ret = obj.VoiceChatEnable;
			// Returned as an integer even though the setter accepts any number, so a script that
			// assigns 1.7 reads back 1.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index VoiceChatEnable on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_gameData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// For an assignment such as user.gameData = x, the receiver is at index 1 and the new
			// value at index 2. The value is type-checked before anything is stored, so a failed
			// check leaves the old value in place.
			USER.GameData arg0 = (USER.GameData)ToLua.CheckObject<USER.GameData>(L, 2);
			obj.gameData = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gameData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_relation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Same order as the gameData setter: the relation value is checked first and assigned
			// only if the check passes.
			USER.Relation arg0 = (USER.Relation)ToLua.CheckObject<USER.Relation>(L, 2);
			obj.relation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index relation on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lastRememberTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// StackTraits<DateTime>.Check converts slot 2 into a DateTime, and throws into the
			// catch below if the slot holds something else.
			System.DateTime arg0 = StackTraits<System.DateTime>.Check(L, 2);
			obj.lastRememberTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lastRememberTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_password(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// CheckString makes sure slot 2 holds a string before the assignment replaces the old
			// value.
			string arg0 = ToLua.CheckString(L, 2);
			obj.password = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index password on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_saveTriviaQuestionDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Uses the non-generic CheckObject with an explicit type, then casts the result to the
			// dictionary type before storing it on the receiver.
			Dictionary<int, USER.TriviaSaveQuestion> arg0 = (Dictionary<int, USER.TriviaSaveQuestion>)ToLua.CheckObject(L, 2, typeof(Dictionary<int, USER.TriviaSaveQuestion>));
			obj.saveTriviaQuestionDic = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index saveTriviaQuestionDic on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_LoginLocalTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// A numeric slot is required; the double is stored without rounding.
			double arg0 = (double)LuaDLL.luaL_checknumber(L, 2);
			obj.LoginLocalTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LoginLocalTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isBrDemo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// luaL_checkboolean requires a boolean in slot 2, so the check must pass before the
			// flag is overwritten.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isBrDemo = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isBrDemo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_admin_group_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.admin_group_name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index admin_group_name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ForceChangeNickName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Truncates like every int setter here. For example, 3.99 is stored as 3 and -1.5 as
			// -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ForceChangeNickName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ForceChangeNickName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_VillageName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.VillageName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index VillageName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isDeveloper(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// The flag is assigned only after slot 2 passes the boolean check; a failed check goes
			// to the catch and the old value stays.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isDeveloper = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDeveloper on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// The script's number is cast to int before it overwrites the receiver's ID.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ID = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ID on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_AgentCode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.AgentCode = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AgentCode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Login_Times(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// The same truncating conversion as ForceChangeNickName, so a count of 4.6 is stored
			// as 4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.Login_Times = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Login_Times on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Login_Name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.Login_Name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Login_Name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Nickname(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// String setters share one shape: check slot 2, assign, return 0 because nothing is
			// pushed back.
			string arg0 = ToLua.CheckString(L, 2);
			obj.Nickname = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Nickname on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Token(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.Token = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Token on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Sever_Time(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Stored as a double without truncation, unlike the int setters, so fractional values
			// assigned from Lua keep their fractional part.
			double arg0 = (double)LuaDLL.luaL_checknumber(L, 2);
			obj.Sever_Time = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Sever_Time on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Socket(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Despite its name, this member is a string; a script must assign text, and any other
			// type is rejected by CheckString.
			string arg0 = ToLua.CheckString(L, 2);
			obj.Socket = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Socket on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ZenretecEnglish(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.ZenretecEnglish = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecEnglish on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ZenretecChat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.ZenretecChat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecChat on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ZenretecCreate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			// Plain string assignment with no further validation; any string that passes
			// CheckString is stored as is.
			obj.ZenretecCreate = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecCreate on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ZenretecConnect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.ZenretecConnect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ZenretecConnect on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_TriviaCrack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// Follows the same check-then-assign order as the other string setters, so an invalid
			// value leaves the old string unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj.TriviaCrack = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TriviaCrack on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_VoiceChatEnable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			USER obj = (USER)o;
			// The number is truncated to int before storage. For example, assigning 0.9 stores 0,
			// which the getter then returns as 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.VoiceChatEnable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Exceptions from the cast, the check or the assignment all end here and reach Lua
			// with the receiver and nil-index message, as in every other property callback.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index VoiceChatEnable on a nil value");
		}
	}
}
