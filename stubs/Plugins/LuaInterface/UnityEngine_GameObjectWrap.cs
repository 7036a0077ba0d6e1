// Stand-in for tolua's generated wrap of UnityEngine.GameObject: the one member the Lua scripts call.
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_GameObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GameObject), typeof(UnityEngine.Object));
		L.RegFunction("GetComponent", GetComponent);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameObject obj = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
			ToLua.Push(L, obj.GetComponent(ToLua.CheckString(L, 2)));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
