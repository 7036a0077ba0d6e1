/// <summary>
/// Exposes the static methods of LuaFramework.LuaHelper to Lua as a static library named
/// "LuaHelper". Register installs the entries on a LuaState. After that, each Lua call enters one
/// of the private callbacks, which checks the argument count and types on the Lua stack, forwards
/// to LuaHelper, pushes any result and returns how many values it left for Lua. Any exception
/// thrown while checking or forwarding is caught and turned into a Lua error by toluaL_exception,
/// so it does not escape into native code. The callbacks share no state beyond the state pointer
/// each one receives.
/// </summary>
public class LuaFramework_LuaHelperWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The RegFunction calls below land in the "LuaHelper" table only because they sit between
		// BeginStaticLibs and EndStaticLibs, so the pair must stay around them. Each string is the
		// name Lua sees, and it need not match the C# method it binds.
		L.BeginStaticLibs("LuaHelper");
		L.RegFunction("GetType", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetType));
		L.RegFunction("GetGameManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetGameManager));
		L.RegFunction("GetPanelManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetPanelManager));
		L.RegFunction("GetResManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetResManager));
		L.RegFunction("GetDownloadManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetDownloadManager));
		L.RegFunction("GetLuaPatchManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetLuaPatchManager));
		L.RegFunction("GetUIManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetUIManager));
		L.RegFunction("GetVersionManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetVersionManager));
		L.RegFunction("GetStartUpManager", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.GetStartUpManager));
		L.RegFunction("OnCallLuaFunc", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.OnCallLuaFunc));
		L.RegFunction("OnJsonCallFunc", new LuaInterface.LuaCSFunction(LuaFramework_LuaHelperWrap.OnJsonCallFunc));
		L.EndStaticLibs();
	}

	/// <summary>
	/// The callback is invoked from native Lua code, and MonoPInvokeCallback marks it so
	/// ahead-of-time compiled platforms can produce a native-callable entry for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetType(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is accepted, so a call like LuaHelper.GetType("A", "B") fails
			// here before any string is read.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string s = LuaInterface.ToLua.CheckString(L, 1);
			System.Type type = LuaFramework.LuaHelper.GetType(s);
			// Returning 1 tells Lua that one value, the pushed System.Type, is on the stack as the
			// call's result.
			LuaInterface.ToLua.Push(L, type);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The exception is reported to Lua as an error, and the returned int comes from
			// toluaL_exception rather than being a result count chosen here.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetGameManager(System.IntPtr L)
	{
		int result;
		try
		{
			// Zero arguments are required, so passing anything to LuaHelper.GetGameManager()
			// raises an error through the catch block.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			GameManager gameManager = LuaFramework.LuaHelper.GetGameManager();
			// The cast selects the Push overload for UnityEngine.Object, and the other manager
			// getters follow the same pattern except GetUIManager.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)gameManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPanelManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			PanelManager panelManager = LuaFramework.LuaHelper.GetPanelManager();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)panelManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetResManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ResourceManager resManager = LuaFramework.LuaHelper.GetResManager();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)resManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetDownloadManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			DownloadManager downloadManager = LuaFramework.LuaHelper.GetDownloadManager();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)downloadManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetLuaPatchManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LuaPatchManager luaPatchManager = LuaFramework.LuaHelper.GetLuaPatchManager();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)luaPatchManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUIManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UIManager uimanager = LuaFramework.LuaHelper.GetUIManager();
			// UIManager goes through PushSealed<UIManager> instead of the UnityEngine.Object cast
			// used by the sibling getters, so it uses the generic sealed-type push path.
			LuaInterface.ToLua.PushSealed<UIManager>(L, uimanager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetVersionManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			VersionManager versionManager = LuaFramework.LuaHelper.GetVersionManager();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)versionManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetStartUpManager(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			StartUpManager startUpManager = LuaFramework.LuaHelper.GetStartUpManager();
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)startUpManager);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnCallLuaFunc(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Argument 1 must pass the byte-buffer check, and the raw bytes are wrapped in a
			// LuaByteBuffer before being handed on.
			byte[] buffer = LuaInterface.ToLua.CheckByteBuffer(L, 1);
			LuaInterface.LuaByteBuffer byteBuffer = new LuaInterface.LuaByteBuffer(buffer);
			// Argument 2 must be a Lua function, so the order is data first and callback second,
			// as in LuaHelper.OnCallLuaFunc(buf, fn).
			LuaInterface.LuaFunction luaFunction = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			LuaFramework.LuaHelper.OnCallLuaFunc(byteBuffer, luaFunction);
			// This returns 0 because nothing is pushed, and Lua receives no direct return value
			// from this call.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnJsonCallFunc(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Argument 1 is read as a plain string and passed on unchanged, since this wrapper
			// does no JSON parsing itself.
			string arg = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction luaFunction = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			LuaFramework.LuaHelper.OnJsonCallFunc(arg, luaFunction);
			// As with OnCallLuaFunc, no value is returned to the Lua caller, and the function in
			// argument 2 is only handed to LuaHelper.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
