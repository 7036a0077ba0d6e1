/*
 * Exposes the VersionManager component to Lua scripts through the ToLua binding layer. Register
 * builds one Lua class table whose functions, metamethods and property accessors each point at a
 * static callback in this class. Every callback works on the Lua stack. For colon calls, index 1
 * holds the VersionManager receiver and later indices hold the arguments. The callback forwards to
 * the matching member, pushes any result and returns how many values it pushed. C# exceptions are
 * caught inside each callback and raised as Lua errors instead of crossing back into native Lua
 * code. Three members (resConfig, updateMode and resUpdateMode) are read as statics with no
 * receiver.
 */
using System;
using LuaInterface;
using FenreLin;

/// <summary>
/// Static holder for the Lua callbacks of VersionManager. It keeps no state of its own, so every
/// call reads its receiver and arguments fresh from the Lua stack passed in as L.
/// </summary>
public class VersionManagerWrap
{
	/// <summary>
	/// Registers the VersionManager class table on the given state. RegFunction and RegVar entries
	/// belong between BeginClass and EndClass, so new members must be added inside that pair. Each
	/// name string is the key Lua scripts index, and it need not match the C# callback name.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The second type names the base class, so this table is linked to the
		// SingletonBehaviour<VersionManager> table for members not registered here.
		L.BeginClass(typeof(VersionManager), typeof(SingletonBehaviour<VersionManager>));
		// Each RegFunction entry maps a Lua-visible name to a callback taking the raw state
		// pointer. Most callbacks below expect a colon call, as in manager:SaveClientConfig(), so
		// the instance arrives at stack index 1.
		L.RegFunction("SaveClientConfig", new LuaCSFunction(VersionManagerWrap.SaveClientConfig));
		L.RegFunction("SaveResourceConfig", new LuaCSFunction(VersionManagerWrap.SaveResourceConfig));
		// Both spellings are registered and bound to two distinct C# methods, GotoLogin and
		// GoToLogin, so a script reaches whichever method the name it uses maps to.
		L.RegFunction("GotoLogin", new LuaCSFunction(VersionManagerWrap.GotoLogin));
		L.RegFunction("GoToLogin", new LuaCSFunction(VersionManagerWrap.GoToLogin));
		L.RegFunction("GetRuntimePlatform", new LuaCSFunction(VersionManagerWrap.GetRuntimePlatform));
		L.RegFunction("CheckForceUpdate", new LuaCSFunction(VersionManagerWrap.CheckForceUpdate));
		L.RegFunction("GetServerVersion", new LuaCSFunction(VersionManagerWrap.GetServerVersion));
		L.RegFunction("GetServerClientConfig", new LuaCSFunction(VersionManagerWrap.GetServerClientConfig));
		L.RegFunction("CheckNewVersion", new LuaCSFunction(VersionManagerWrap.CheckNewVersion));
		L.RegFunction("DownloadMaxVersionClientConfig", new LuaCSFunction(VersionManagerWrap.DownloadMaxVersionClientConfig));
		L.RegFunction("DownloadResourceConfig", new LuaCSFunction(VersionManagerWrap.DownloadResourceConfig));
		L.RegFunction("CheckingResourceFiles", new LuaCSFunction(VersionManagerWrap.CheckingResourceFiles));
		L.RegFunction("SaveDownloadFilesProgress", new LuaCSFunction(VersionManagerWrap.SaveDownloadFilesProgress));
		L.RegFunction("CacheDownloadFilesProgress", new LuaCSFunction(VersionManagerWrap.CacheDownloadFilesProgress));
		L.RegFunction("CheckingMaxVersionClient", new LuaCSFunction(VersionManagerWrap.CheckingMaxVersionClient));
		L.RegFunction("StartDownLoadFiles", new LuaCSFunction(VersionManagerWrap.StartDownLoadFiles));
		L.RegFunction("StartDownLoadNewClient", new LuaCSFunction(VersionManagerWrap.StartDownLoadNewClient));
		L.RegFunction("ResetFastestServer", new LuaCSFunction(VersionManagerWrap.ResetFastestServer));
		L.RegFunction("NeedInstallNewCilent", new LuaCSFunction(VersionManagerWrap.NeedInstallNewCilent));
		L.RegFunction("StartInstallClient", new LuaCSFunction(VersionManagerWrap.StartInstallClient));
		// AutoSkipAppStore wraps a static C# method and checks for zero arguments, so Lua must
		// call it with a dot, as in VersionManager.AutoSkipAppStore(). A colon call passes the
		// table as an argument and fails the count check.
		L.RegFunction("AutoSkipAppStore", new LuaCSFunction(VersionManagerWrap.AutoSkipAppStore));
		L.RegFunction("HasNetwork", new LuaCSFunction(VersionManagerWrap.HasNetwork));
		L.RegFunction("QuitGame", new LuaCSFunction(VersionManagerWrap.QuitGame));
		L.RegFunction("Log", new LuaCSFunction(VersionManagerWrap.Log));
		// Installs the equality metamethod, so Lua == between two wrapped objects runs Unity's
		// Object comparison rather than raw userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(VersionManagerWrap.op_Equality));
		// __tostring uses the shared ToLua.op_ToString helper rather than a callback in this
		// class.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter and a setter callback for one property. Reading manager.showLog
		// calls get_showLog, and assigning to it calls set_showLog with the new value at stack
		// index 2.
		L.RegVar("showLog", new LuaCSFunction(VersionManagerWrap.get_showLog), new LuaCSFunction(VersionManagerWrap.set_showLog));
		L.RegVar("skipVersionUpdate", new LuaCSFunction(VersionManagerWrap.get_skipVersionUpdate), new LuaCSFunction(VersionManagerWrap.set_skipVersionUpdate));
		L.RegVar("skipResUpdate", new LuaCSFunction(VersionManagerWrap.get_skipResUpdate), new LuaCSFunction(VersionManagerWrap.set_skipResUpdate));
		L.RegVar("clientType", new LuaCSFunction(VersionManagerWrap.get_clientType), new LuaCSFunction(VersionManagerWrap.set_clientType));
		L.RegVar("productName", new LuaCSFunction(VersionManagerWrap.get_productName), new LuaCSFunction(VersionManagerWrap.set_productName));
		L.RegVar("projectName", new LuaCSFunction(VersionManagerWrap.get_projectName), new LuaCSFunction(VersionManagerWrap.set_projectName));
		L.RegVar("currentVersion", new LuaCSFunction(VersionManagerWrap.get_currentVersion), new LuaCSFunction(VersionManagerWrap.set_currentVersion));
		L.RegVar("buildNumber", new LuaCSFunction(VersionManagerWrap.get_buildNumber), new LuaCSFunction(VersionManagerWrap.set_buildNumber));
		L.RegVar("raceVersion", new LuaCSFunction(VersionManagerWrap.get_raceVersion), new LuaCSFunction(VersionManagerWrap.set_raceVersion));
		L.RegVar("serverVersion", new LuaCSFunction(VersionManagerWrap.get_serverVersion), new LuaCSFunction(VersionManagerWrap.set_serverVersion));
		L.RegVar("clientConfig", new LuaCSFunction(VersionManagerWrap.get_clientConfig), new LuaCSFunction(VersionManagerWrap.set_clientConfig));
		L.RegVar("resConfig", new LuaCSFunction(VersionManagerWrap.get_resConfig), new LuaCSFunction(VersionManagerWrap.set_resConfig));
		L.RegVar("languageVersion", new LuaCSFunction(VersionManagerWrap.get_languageVersion), new LuaCSFunction(VersionManagerWrap.set_languageVersion));
		L.RegVar("svnVersion", new LuaCSFunction(VersionManagerWrap.get_svnVersion), new LuaCSFunction(VersionManagerWrap.set_svnVersion));
		L.RegVar("curVertimeout", new LuaCSFunction(VersionManagerWrap.get_curVertimeout), new LuaCSFunction(VersionManagerWrap.set_curVertimeout));
		L.RegVar("curVerCTimeout", new LuaCSFunction(VersionManagerWrap.get_curVerCTimeout), new LuaCSFunction(VersionManagerWrap.set_curVerCTimeout));
		L.RegVar("resTimeout", new LuaCSFunction(VersionManagerWrap.get_resTimeout), new LuaCSFunction(VersionManagerWrap.set_resTimeout));
		L.RegVar("resWriteTimeout", new LuaCSFunction(VersionManagerWrap.get_resWriteTimeout), new LuaCSFunction(VersionManagerWrap.set_resWriteTimeout));
		// A null setter registers the member as read-only from Lua. updateMode and resUpdateMode
		// are static on VersionManager, so their getters never touch a receiver.
		L.RegVar("updateMode", new LuaCSFunction(VersionManagerWrap.get_updateMode), null);
		L.RegVar("resUpdateMode", new LuaCSFunction(VersionManagerWrap.get_resUpdateMode), null);
		L.RegVar("appLanguage", new LuaCSFunction(VersionManagerWrap.get_appLanguage), new LuaCSFunction(VersionManagerWrap.set_appLanguage));
		// languageToString, Reslanguage and the path, name and NewVersion properties that follow
		// also get no setter, so Lua can read them but not assign them.
		L.RegVar("languageToString", new LuaCSFunction(VersionManagerWrap.get_languageToString), null);
		L.RegVar("Reslanguage", new LuaCSFunction(VersionManagerWrap.get_Reslanguage), null);
		L.RegVar("ClientAPkLocalPath", new LuaCSFunction(VersionManagerWrap.get_ClientAPkLocalPath), null);
		L.RegVar("ClientConfigName", new LuaCSFunction(VersionManagerWrap.get_ClientConfigName), null);
		L.RegVar("ClientConfigLocalPath", new LuaCSFunction(VersionManagerWrap.get_ClientConfigLocalPath), null);
		L.RegVar("CurrentClientConfigServerPath", new LuaCSFunction(VersionManagerWrap.get_CurrentClientConfigServerPath), null);
		L.RegVar("MaxClientConfigServerPath", new LuaCSFunction(VersionManagerWrap.get_MaxClientConfigServerPath), null);
		L.RegVar("ResourceConfigName", new LuaCSFunction(VersionManagerWrap.get_ResourceConfigName), null);
		L.RegVar("ResourceConfigLocalPath", new LuaCSFunction(VersionManagerWrap.get_ResourceConfigLocalPath), null);
		L.RegVar("ResourceConfigServerPath", new LuaCSFunction(VersionManagerWrap.get_ResourceConfigServerPath), null);
		L.RegVar("NewVersion", new LuaCSFunction(VersionManagerWrap.get_NewVersion), null);
		L.RegVar("NewVersionAndBuildNumber", new LuaCSFunction(VersionManagerWrap.get_NewVersionAndBuildNumber), null);
		// EndClass closes the class table opened by BeginClass and must come after the last
		// RegFunction or RegVar for this type.
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks the static method as a native callback, which
	/// ahead-of-time builds such as IL2CPP need for delegates handed to the Lua C library. This
	/// callback forwards manager:SaveClientConfig() and returns 0 because it pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SaveClientConfig(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount counts the receiver too, so 1 means self only. A call with extra
			// arguments raises a Lua error before the manager is touched.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject requires index 1 to hold a VersionManager and raises a Lua error for nil
			// or any other type. This is why these methods need colon syntax.
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.SaveClientConfig();
			result = 0;
		}
		catch (Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error on L. Failures
			// therefore surface as script errors carrying the C# message rather than escaping into
			// native code.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same shape as SaveClientConfig: self only, forwarded to SaveResourceConfig, with no values
	/// pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SaveResourceConfig(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.SaveResourceConfig();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards manager:GotoLogin(). It takes no Lua arguments beyond self and leaves nothing on
	/// the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GotoLogin(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.GotoLogin();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards manager:GoToLogin() to the separately named C# method. Apart from that target, it
	/// mirrors GotoLogin exactly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GoToLogin(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.GoToLogin();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns one value: the Platform result of GetRuntimePlatform, pushed through ToLua.Push so
	/// Lua receives ToLua's representation of that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRuntimePlatform(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			Platform platform = versionManager.GetRuntimePlatform();
			// The return count must equal the number of values actually pushed, so result is set
			// to 1 only after Push succeeds. A mismatch would make Lua read the wrong stack slots
			// as results.
			ToLua.Push(L, platform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes self plus one Lua function, two stack values in total, and hands the function to
	/// CheckForceUpdate. The wrapper itself returns 0 at once, so any outcome reaches Lua only if
	/// VersionManager later calls that function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckForceUpdate(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			// CheckLuaFunction raises a Lua error unless index 2 is a function, so passing nil as
			// the callback fails here rather than inside VersionManager.
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			versionManager.CheckForceUpdate(func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same two-value shape as CheckForceUpdate: self plus a Lua function forwarded to
	/// GetServerVersion, with nothing returned directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetServerVersion(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			versionManager.GetServerVersion(func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards self and a Lua function to GetServerClientConfig. Any data comes back through that
	/// function, not through this call's return values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetServerClientConfig(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			LuaFunction func = ToLua.CheckLuaFunction(L, 2);
			versionManager.GetServerClientConfig(func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Passes a string from index 2 to CheckNewVersion and pushes the int it returns, so Lua gets
	/// exactly one integer result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckNewVersion(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			// CheckString raises a Lua error when index 2 cannot be read as a string, so
			// CheckNewVersion is never reached with a bad argument.
			string serverVersionInfo = ToLua.CheckString(L, 2);
			int i = versionManager.CheckNewVersion(serverVersionInfo);
			LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Needs exactly three stack values: self, a completion callback of shape (bool, string, long)
	/// and a progress callback of shape (long, long, string). Both Lua functions become C#
	/// delegates handed to DownloadMaxVersionClientConfig, which decides when to invoke them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownloadMaxVersionClientConfig(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			// CheckDelegate wraps the Lua function at index 2 as an Action of this exact generic
			// type. When C# invokes it, the Lua function receives the three values in that order.
			Action<bool, string, long> callback = (Action<bool, string, long>)ToLua.CheckDelegate<Action<bool, string, long>>(L, 2);
			Action<long, long, string> onDownloadFiles = (Action<long, long, string>)ToLua.CheckDelegate<Action<long, long, string>>(L, 3);
			versionManager.DownloadMaxVersionClientConfig(callback, onDownloadFiles);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same argument layout as DownloadMaxVersionClientConfig: self, a (bool, string, long)
	/// completion callback and a (long, long, string) progress callback, forwarded to
	/// DownloadResourceConfig.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownloadResourceConfig(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			Action<bool, string, long> callback = (Action<bool, string, long>)ToLua.CheckDelegate<Action<bool, string, long>>(L, 2);
			Action<long, long, string> onDownloadFiles = (Action<long, long, string>)ToLua.CheckDelegate<Action<long, long, string>>(L, 3);
			versionManager.DownloadResourceConfig(callback, onDownloadFiles);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes self, a completion callback of shape (bool, long) and a per-file callback of shape
	/// (int, int, string). The per-file callback uses int for its first two values, where the
	/// download progress callbacks use long.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckingResourceFiles(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			Action<bool, long> callback = (Action<bool, long>)ToLua.CheckDelegate<Action<bool, long>>(L, 2);
			// The per-file delegate is checked after the completion delegate. A non-function at
			// index 3 fails here even when index 2 was valid, and then nothing is forwarded.
			Action<int, int, string> onCheckingFile = (Action<int, int, string>)ToLua.CheckDelegate<Action<int, int, string>>(L, 3);
			versionManager.CheckingResourceFiles(callback, onCheckingFile);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards manager:SaveDownloadFilesProgress() with no arguments and no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SaveDownloadFilesProgress(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.SaveDownloadFilesProgress();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Passes one string from index 2 to CacheDownloadFilesProgress; counting self, two stack
	/// values are required.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CacheDownloadFilesProgress(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			string content = ToLua.CheckString(L, 2);
			versionManager.CacheDownloadFilesProgress(content);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes self and a single (bool, long) completion callback, so the count is 2 rather than the
	/// 3 used by the download calls.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckingMaxVersionClient(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			Action<bool, long> callback = (Action<bool, long>)ToLua.CheckDelegate<Action<bool, long>>(L, 2);
			versionManager.CheckingMaxVersionClient(callback);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards self, a (bool, string, long) completion callback and a (long, long, string)
	/// progress callback to StartDownLoadFiles, pushing nothing itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartDownLoadFiles(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			Action<bool, string, long> callback = (Action<bool, string, long>)ToLua.CheckDelegate<Action<bool, string, long>>(L, 2);
			Action<long, long, string> onDownloadFiles = (Action<long, long, string>)ToLua.CheckDelegate<Action<long, long, string>>(L, 3);
			versionManager.StartDownLoadFiles(callback, onDownloadFiles);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The only call with four stack values: self, a server path string at index 2, the completion
	/// callback at index 3 and the progress callback at index 4. The string must therefore come
	/// before both functions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartDownLoadNewClient(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			string serverPath = ToLua.CheckString(L, 2);
			Action<bool, string, long> callback = (Action<bool, string, long>)ToLua.CheckDelegate<Action<bool, string, long>>(L, 3);
			Action<long, long, string> onDownloadFiles = (Action<long, long, string>)ToLua.CheckDelegate<Action<long, long, string>>(L, 4);
			versionManager.StartDownLoadNewClient(serverPath, callback, onDownloadFiles);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards manager:ResetFastestServer() with no arguments and no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResetFastestServer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.ResetFastestServer();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Pushes the bool returned by NeedInstallNewCilent as a Lua boolean and returns 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NeedInstallNewCilent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			bool b = versionManager.NeedInstallNewCilent();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Reads a flag at index 2 and passes it to StartInstallClient as isSlient, returning no
	/// values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartInstallClient(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			// luaL_checkboolean is used for the flag, so passing nil or a number instead of true
			// or false raises a Lua error.
			bool isSlient = LuaDLL.luaL_checkboolean(L, 2);
			versionManager.StartInstallClient(isSlient);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Calls the static VersionManager.AutoSkipAppStore with no receiver and pushes its bool. The
	/// zero-count check rejects any argument, including a receiver supplied by a colon call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AutoSkipAppStore(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool b = VersionManager.AutoSkipAppStore();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Pushes the bool from HasNetwork as one Lua boolean result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HasNetwork(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			bool b = versionManager.HasNetwork();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards manager:QuitGame() with no arguments and no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int QuitGame(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			versionManager.QuitGame();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes self and one value of any Lua type and passes it to Log as an object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Log(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VersionManager versionManager = (VersionManager)ToLua.CheckObject<VersionManager>(L, 1);
			// ToVarObject converts whatever Lua value sits at index 2 into a C# object without a
			// type check, so Log receives the script's value as it was.
			object message = ToLua.ToVarObject(L, 2);
			versionManager.Log(message);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Backs the __eq metamethod. Both operands are cast to UnityEngine.Object and compared with
	/// Unity's overloaded ==, which treats a destroyed object as equal to null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does not validate type, so the cast throws if an operand holds a non-Unity
			// object. That exception becomes a Lua error in the catch.
			UnityEngine.Object @object = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object object2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = @object == object2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Pattern for most getters: read the receiver at index 1 without CheckArgsCount, cast it, push
	/// the field and return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_showLog(IntPtr L)
	{
		int result;
		// obj is declared outside try so the catch can pass the receiver, together with the
		// nil-index message, to toluaL_exception.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// A nil receiver casts to null and the field read throws NullReferenceException. A
			// non-null object of another type throws InvalidCastException. Both end in the catch.
			bool showLog = ((VersionManager)obj).showLog;
			LuaDLL.lua_pushboolean(L, showLog);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index showLog on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the skipVersionUpdate flag as a Lua boolean, following the getter pattern above.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skipVersionUpdate(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool skipVersionUpdate = ((VersionManager)obj).skipVersionUpdate;
			LuaDLL.lua_pushboolean(L, skipVersionUpdate);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skipVersionUpdate on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the skipResUpdate flag as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skipResUpdate(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool skipResUpdate = ((VersionManager)obj).skipResUpdate;
			LuaDLL.lua_pushboolean(L, skipResUpdate);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skipResUpdate on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the clientType enum through ToLua.Push, the same form set_clientType expects back at
	/// index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_clientType(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ClientType clientType = ((VersionManager)obj).clientType;
			ToLua.Push(L, clientType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index clientType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns productName as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_productName(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string productName = ((VersionManager)obj).productName;
			LuaDLL.lua_pushstring(L, productName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index productName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns projectName as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_projectName(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string projectName = ((VersionManager)obj).projectName;
			LuaDLL.lua_pushstring(L, projectName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index projectName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the int currentVersion as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_currentVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int currentVersion = ((VersionManager)obj).currentVersion;
			LuaDLL.lua_pushinteger(L, currentVersion);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currentVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the int buildNumber as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_buildNumber(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int buildNumber = ((VersionManager)obj).buildNumber;
			LuaDLL.lua_pushinteger(L, buildNumber);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index buildNumber on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the raceVersion int array through ToLua.Push. set_raceVersion reads a replacement
	/// back with CheckNumberArray&lt;int&gt;.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_raceVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int[] array = ((VersionManager)obj).raceVersion;
			ToLua.Push(L, array);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index raceVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes serverVersion, a VersionData.ServerVersion, with PushValue. set_serverVersion reads
	/// the same type back through StackTraits.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_serverVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionData.ServerVersion o = ((VersionManager)obj).serverVersion;
			ToLua.PushValue(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index serverVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes clientConfig with PushObject, so Lua gets the wrapped ClientConfig instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_clientConfig(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ClientConfig clientConfig = ((VersionManager)obj).clientConfig;
			ToLua.PushObject(L, clientConfig);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index clientConfig on a nil value");
		}
		return result;
	}

	/// <summary>
	/// resConfig is static on VersionManager, so this getter never reads index 1. Its catch passes
	/// no receiver and no nil-index message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resConfig(IntPtr L)
	{
		int result;
		try
		{
			ToLua.PushObject(L, VersionManager.resConfig);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns the int languageVersion as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_languageVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int languageVersion = ((VersionManager)obj).languageVersion;
			LuaDLL.lua_pushinteger(L, languageVersion);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index languageVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the int svnVersion as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_svnVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int svnVersion = ((VersionManager)obj).svnVersion;
			LuaDLL.lua_pushinteger(L, svnVersion);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index svnVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The float is widened to double for Lua. For example, a stored 0.1f reads in Lua as
	/// 0.10000000149011612, because a float cannot hold 0.1 exactly.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curVertimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float curVertimeout = ((VersionManager)obj).curVertimeout;
			LuaDLL.lua_pushnumber(L, (double)curVertimeout);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curVertimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns curVerCTimeout as a Lua number, widened from float in the same way as curVertimeout.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curVerCTimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float curVerCTimeout = ((VersionManager)obj).curVerCTimeout;
			LuaDLL.lua_pushnumber(L, (double)curVerCTimeout);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curVerCTimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the int resTimeout as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resTimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int resTimeout = ((VersionManager)obj).resTimeout;
			LuaDLL.lua_pushinteger(L, resTimeout);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resTimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns the int resWriteTimeout as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resWriteTimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int resWriteTimeout = ((VersionManager)obj).resWriteTimeout;
			LuaDLL.lua_pushinteger(L, resWriteTimeout);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resWriteTimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// updateMode is static and read-only from Lua. No receiver is read, and the int is pushed as a
	/// Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_updateMode(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushinteger(L, VersionManager.updateMode);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// resUpdateMode follows the same static, read-only pattern as updateMode.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resUpdateMode(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushinteger(L, VersionManager.resUpdateMode);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Pushes the appLanguage enum through ToLua.Push, the form set_appLanguage checks for at index
	/// 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_appLanguage(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AppLanguage appLanguage = ((VersionManager)obj).appLanguage;
			ToLua.Push(L, appLanguage);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index appLanguage on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns languageToString as a Lua string. No setter is registered for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_languageToString(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string languageToString = ((VersionManager)obj).languageToString;
			LuaDLL.lua_pushstring(L, languageToString);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index languageToString on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns Reslanguage as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Reslanguage(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string reslanguage = ((VersionManager)obj).Reslanguage;
			LuaDLL.lua_pushstring(L, reslanguage);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index Reslanguage on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns ClientAPkLocalPath as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ClientAPkLocalPath(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string clientAPkLocalPath = ((VersionManager)obj).ClientAPkLocalPath;
			LuaDLL.lua_pushstring(L, clientAPkLocalPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ClientAPkLocalPath on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns ClientConfigName as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ClientConfigName(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string clientConfigName = ((VersionManager)obj).ClientConfigName;
			LuaDLL.lua_pushstring(L, clientConfigName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ClientConfigName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns ClientConfigLocalPath as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ClientConfigLocalPath(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string clientConfigLocalPath = ((VersionManager)obj).ClientConfigLocalPath;
			LuaDLL.lua_pushstring(L, clientConfigLocalPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ClientConfigLocalPath on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns CurrentClientConfigServerPath as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CurrentClientConfigServerPath(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string currentClientConfigServerPath = ((VersionManager)obj).CurrentClientConfigServerPath;
			LuaDLL.lua_pushstring(L, currentClientConfigServerPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index CurrentClientConfigServerPath on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns MaxClientConfigServerPath as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MaxClientConfigServerPath(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string maxClientConfigServerPath = ((VersionManager)obj).MaxClientConfigServerPath;
			LuaDLL.lua_pushstring(L, maxClientConfigServerPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index MaxClientConfigServerPath on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns ResourceConfigName as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResourceConfigName(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string resourceConfigName = ((VersionManager)obj).ResourceConfigName;
			LuaDLL.lua_pushstring(L, resourceConfigName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResourceConfigName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns ResourceConfigLocalPath as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResourceConfigLocalPath(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string resourceConfigLocalPath = ((VersionManager)obj).ResourceConfigLocalPath;
			LuaDLL.lua_pushstring(L, resourceConfigLocalPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResourceConfigLocalPath on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns ResourceConfigServerPath as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResourceConfigServerPath(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string resourceConfigServerPath = ((VersionManager)obj).ResourceConfigServerPath;
			LuaDLL.lua_pushstring(L, resourceConfigServerPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResourceConfigServerPath on a nil value");
		}
		return result;
	}

	/// <summary>
	/// NewVersion is a float widened to a Lua number, so fractional values carry float rounding, as
	/// shown for curVertimeout.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NewVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float newVersion = ((VersionManager)obj).NewVersion;
			LuaDLL.lua_pushnumber(L, (double)newVersion);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index NewVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Returns NewVersionAndBuildNumber as a Lua string. It is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NewVersionAndBuildNumber(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string newVersionAndBuildNumber = ((VersionManager)obj).NewVersionAndBuildNumber;
			LuaDLL.lua_pushstring(L, newVersionAndBuildNumber);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index NewVersionAndBuildNumber on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pattern for setters: the receiver is at index 1 and the assigned value at index 2. The value
	/// is stored, and 0 is returned since an assignment yields nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_showLog(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			// The value is checked before the field is written, so a wrong-typed value raises a
			// Lua error and leaves showLog unchanged.
			bool showLog = LuaDLL.luaL_checkboolean(L, 2);
			versionManager.showLog = showLog;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index showLog on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a boolean at index 2 into skipVersionUpdate. A non-boolean raises an error before
	/// assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skipVersionUpdate(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			bool skipVersionUpdate = LuaDLL.luaL_checkboolean(L, 2);
			versionManager.skipVersionUpdate = skipVersionUpdate;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skipVersionUpdate on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a boolean at index 2 into skipResUpdate. A non-boolean raises an error before
	/// assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skipResUpdate(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			bool skipResUpdate = LuaDLL.luaL_checkboolean(L, 2);
			versionManager.skipResUpdate = skipResUpdate;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skipResUpdate on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns clientType from index 2 after CheckObject confirms it holds a ClientType value, such
	/// as one read from get_clientType.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_clientType(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			ClientType clientType = (ClientType)ToLua.CheckObject(L, 2, typeof(ClientType));
			versionManager.clientType = clientType;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index clientType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a string from index 2 into productName. CheckString raises a Lua error for values it
	/// cannot read as a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_productName(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			string productName = ToLua.CheckString(L, 2);
			versionManager.productName = productName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index productName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a string from index 2 into projectName, with the same string check as productName.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_projectName(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			string projectName = ToLua.CheckString(L, 2);
			versionManager.projectName = projectName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index projectName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads a Lua number and stores it in the int currentVersion.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_currentVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			// The (int) cast truncates toward zero, so assigning 3.9 stores 3 and assigning -2.7
			// stores -2.
			int currentVersion = (int)LuaDLL.luaL_checknumber(L, 2);
			versionManager.currentVersion = currentVersion;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index currentVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a Lua number into the int buildNumber, truncated toward zero just like
	/// currentVersion.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_buildNumber(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			int buildNumber = (int)LuaDLL.luaL_checknumber(L, 2);
			versionManager.buildNumber = buildNumber;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index buildNumber on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces the whole raceVersion array with an int[] that CheckNumberArray&lt;int&gt; builds
	/// from the value at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_raceVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			int[] raceVersion = ToLua.CheckNumberArray<int>(L, 2);
			versionManager.raceVersion = raceVersion;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index raceVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads a VersionData.ServerVersion from index 2 through StackTraits.Check and assigns it to
	/// serverVersion as a whole.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_serverVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			VersionData.ServerVersion serverVersion = StackTraits<VersionData.ServerVersion>.Check(L, 2);
			versionManager.serverVersion = serverVersion;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index serverVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// CheckObject&lt;ClientConfig&gt; raises a Lua error unless index 2 holds a ClientConfig, then
	/// the value replaces clientConfig.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_clientConfig(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			ClientConfig clientConfig = (ClientConfig)ToLua.CheckObject<ClientConfig>(L, 2);
			versionManager.clientConfig = clientConfig;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index clientConfig on a nil value");
		}
		return result;
	}

	/// <summary>
	/// resConfig is static, so this setter ignores the receiver. Assigning through any
	/// VersionManager reference changes the one value every getter call returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resConfig(IntPtr L)
	{
		int result;
		try
		{
			// The value is still taken from index 2, because a property assignment leaves the
			// receiver at index 1 even though it is unused here.
			VersionManager.resConfig = (ResourceConfig)ToLua.CheckObject<ResourceConfig>(L, 2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Stores a Lua number into the int languageVersion, truncating any fraction toward zero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_languageVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			int languageVersion = (int)LuaDLL.luaL_checknumber(L, 2);
			versionManager.languageVersion = languageVersion;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index languageVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a Lua number into the int svnVersion, truncating any fraction toward zero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_svnVersion(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			int svnVersion = (int)LuaDLL.luaL_checknumber(L, 2);
			versionManager.svnVersion = svnVersion;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index svnVersion on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Narrows the Lua number to float before storing it in curVertimeout.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curVertimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			// The double-to-float cast rounds to the nearest float. 2.5 is stored exactly, while
			// 0.1 is stored as about 0.10000000149.
			float curVertimeout = (float)LuaDLL.luaL_checknumber(L, 2);
			versionManager.curVertimeout = curVertimeout;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curVertimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Narrows a Lua number to float for curVerCTimeout, with the same rounding as curVertimeout.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curVerCTimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			float curVerCTimeout = (float)LuaDLL.luaL_checknumber(L, 2);
			versionManager.curVerCTimeout = curVerCTimeout;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curVerCTimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a Lua number into the int resTimeout, truncating any fraction toward zero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resTimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			int resTimeout = (int)LuaDLL.luaL_checknumber(L, 2);
			versionManager.resTimeout = resTimeout;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resTimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Stores a Lua number into the int resWriteTimeout, truncating any fraction toward zero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resWriteTimeout(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			int resWriteTimeout = (int)LuaDLL.luaL_checknumber(L, 2);
			versionManager.resWriteTimeout = resWriteTimeout;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resWriteTimeout on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns appLanguage from index 2 after CheckObject confirms it holds an AppLanguage value,
	/// matching what get_appLanguage pushes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_appLanguage(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VersionManager versionManager = (VersionManager)obj;
			AppLanguage appLanguage = (AppLanguage)ToLua.CheckObject(L, 2, typeof(AppLanguage));
			versionManager.appLanguage = appLanguage;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index appLanguage on a nil value");
		}
		return result;
	}
}
