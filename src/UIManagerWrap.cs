/*
 * Exposes the UIManager class to Lua through tolua. Register builds a Lua class table that maps
 * each Lua name to a static callback here. Every callback follows the same path: read its
 * arguments off the Lua stack, call UIManager (or the UIManagerLuaEx helpers) and push any result.
 * It returns how many values it pushed to Lua, and C# exceptions are turned into Lua errors.
 * Methods with several overloads pick one by argument count and the runtime types on the stack,
 * testing in a fixed order. No state is kept between calls; every object lives in UIManager or in
 * the Lua state.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using FenreLin.UI;

/// <summary>
/// Holds no fields. Each member is either Register or a callback that Register hands to Lua, so
/// adding a binding means writing the callback and registering it under a Lua name.
/// </summary>
public class UIManagerWrap
{
	/// <summary>
	/// Must run while the Lua state is set up and before any script touches UIManager, because the
	/// class table only exists once EndClass closes it. Each RegFunction name is the key Lua
	/// scripts use, so renaming a string here breaks every script that calls the old name even
	/// though the C# side still compiles.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers UIManager with object as its Lua base type, so Lua method lookups that miss
		// here fall back to the generic object bindings rather than to a UnityEngine type.
		L.BeginClass(typeof(UIManager), typeof(object), null);
		L.RegFunction("DestroyPlane", new LuaCSFunction(UIManagerWrap.DestroyPlane));
		L.RegFunction("DestroyCanvas", new LuaCSFunction(UIManagerWrap.DestroyCanvas));
		L.RegFunction("GetPlane", new LuaCSFunction(UIManagerWrap.GetPlane));
		L.RegFunction("GetPlaneGameObject", new LuaCSFunction(UIManagerWrap.GetPlaneGameObject));
		L.RegFunction("GetPlaneTransform", new LuaCSFunction(UIManagerWrap.GetPlaneTransform));
		L.RegFunction("GetPlaneRectTransform", new LuaCSFunction(UIManagerWrap.GetPlaneRectTransform));
		L.RegFunction("GetAllCanvasKeys", new LuaCSFunction(UIManagerWrap.GetAllCanvasKeys));
		L.RegFunction("GetCanvasGo", new LuaCSFunction(UIManagerWrap.GetCanvasGo));
		L.RegFunction("LoadCanvas", new LuaCSFunction(UIManagerWrap.LoadCanvas));
		L.RegFunction("LoadPlane", new LuaCSFunction(UIManagerWrap.LoadPlane));
		L.RegFunction("RemoveAllPanel", new LuaCSFunction(UIManagerWrap.RemoveAllPanel));
		L.RegFunction("BindButtonEvent", new LuaCSFunction(UIManagerWrap.BindButtonEvent));
		L.RegFunction("BindTransParentButtonEvent", new LuaCSFunction(UIManagerWrap.BindTransParentButtonEvent));
		L.RegFunction("BindToggleEvent", new LuaCSFunction(UIManagerWrap.BindToggleEvent));
		L.RegFunction("BindButtonMessage", new LuaCSFunction(UIManagerWrap.BindButtonMessage));
		L.RegFunction("LoadGameObject", new LuaCSFunction(UIManagerWrap.LoadGameObject));
		L.RegFunction("GetPrefab", new LuaCSFunction(UIManagerWrap.GetPrefab));
		L.RegFunction("GetIcon", new LuaCSFunction(UIManagerWrap.GetIcon));
		L.RegFunction("CheckClosePlane", new LuaCSFunction(UIManagerWrap.CheckClosePlane));
		L.RegFunction("FindGameObject", new LuaCSFunction(UIManagerWrap.FindGameObject));
		L.RegFunction("WorldToUIPoint", new LuaCSFunction(UIManagerWrap.WorldToUIPoint));
		L.RegFunction("SpaceWorldPositionToUIWorldPosition", new LuaCSFunction(UIManagerWrap.SpaceWorldPositionToUIWorldPosition));
		L.RegFunction("OnDestroy", new LuaCSFunction(UIManagerWrap.OnDestroy));
		L.RegFunction("Position", new LuaCSFunction(UIManagerWrap.Position));
		L.RegFunction("LocalPosition", new LuaCSFunction(UIManagerWrap.LocalPosition));
		L.RegFunction("GetRectTransform", new LuaCSFunction(UIManagerWrap.GetRectTransform));
		L.RegFunction("GetGameObject", new LuaCSFunction(UIManagerWrap.GetGameObject));
		L.RegFunction("ActiveSelf", new LuaCSFunction(UIManagerWrap.ActiveSelf));
		L.RegFunction("SetActive", new LuaCSFunction(UIManagerWrap.SetActive));
		L.RegFunction("Txt", new LuaCSFunction(UIManagerWrap.Txt));
		L.RegFunction("SetImage", new LuaCSFunction(UIManagerWrap.SetImage));
		L.RegFunction("ActiveSelfPanel", new LuaCSFunction(UIManagerWrap.ActiveSelfPanel));
		L.RegFunction("SetActivePanel", new LuaCSFunction(UIManagerWrap.SetActivePanel));
		L.RegFunction("RemoveSliderEvt", new LuaCSFunction(UIManagerWrap.RemoveSliderEvt));
		L.RegFunction("AddSliderEvt", new LuaCSFunction(UIManagerWrap.AddSliderEvt));
		L.RegFunction("AddTogEvt", new LuaCSFunction(UIManagerWrap.AddTogEvt));
		L.RegFunction("RemoveMEvt", new LuaCSFunction(UIManagerWrap.RemoveMEvt));
		L.RegFunction("AddMEvt", new LuaCSFunction(UIManagerWrap.AddMEvt));
		// Lua constructs through UIManager.New(), which maps onto _CreateUIManager rather than
		// onto a method named New.
		L.RegFunction("New", new LuaCSFunction(UIManagerWrap._CreateUIManager));
		// Lets Lua's tostring on a UIManager userdata go through tolua's generic conversion
		// instead of printing a raw userdata address.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Only a getter is passed and the setter slot is null, so from Lua the Instance property
		// can be read but not assigned.
		L.RegVar("Instance", new LuaCSFunction(UIManagerWrap.get_Instance), null);
		// defaultIcon has both a getter and a setter, so scripts can swap the fallback sprite at
		// runtime.
		L.RegVar("defaultIcon", new LuaCSFunction(UIManagerWrap.get_defaultIcon), new LuaCSFunction(UIManagerWrap.set_defaultIcon));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, which ahead-of-time compiled
	/// builds need so Lua's C side can call back into it. This callback accepts only an empty
	/// argument list: any argument at all leads to the "invalid arguments" error instead of a
	/// silent call to a constructor with extra values dropped.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIManager(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop is the number of values Lua passed. Because this is called as a plain
			// function, not with a colon, zero means "UIManager.New()" with nothing else.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				UIManager obj = new UIManager();
				// The returned 1 tells Lua that exactly one value, the new wrapper, sits on the
				// stack as the call's result.
				ToLua.PushSealed<UIManager>(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UIManager.New");
			}
		}
		catch (Exception e)
		{
			// Any C# exception thrown while reading arguments or inside UIManager is turned into a
			// Lua error here, so it does not unwind through native Lua frames. The returned value
			// goes straight back to Lua, as it does in every callback below.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Called with a colon from Lua, so index 1 is the UIManager and real arguments start at index
	/// 2. The panel can be given as a PanelEnum value or as a name string, optionally followed by a
	/// flag; when the flag is left out, false is passed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestroyPlane(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The PanelEnum test runs before the string test for the same count, so a stack value
			// that satisfies the enum check always takes the enum overload. Reordering these
			// branches would change which UIManager overload runs.
			if (num == 2 && TypeChecker.CheckTypes<PanelEnum>(L, 2))
			{
				UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panelName;
				// ToObject is enough here, since CheckTypes has already confirmed the type; the
				// Check* reads are kept for slots that were not pre-tested.
				panelName = (PanelEnum)ToLua.ToObject(L, 2);
				uimanager.DestroyPlane(panelName, false);
				result = 0;
			}
			else if (num == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UIManager uimanager2 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string panelName2 = ToLua.ToString(L, 2);
				uimanager2.DestroyPlane(panelName2, false);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<PanelEnum, bool>(L, 2))
			{
				UIManager uimanager3 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panelName3;
				panelName3 = (PanelEnum)ToLua.ToObject(L, 2);
				// lua_toboolean follows Lua truthiness: nil and false give false, and any other
				// value, including 0 or an empty table, gives true.
				bool hasNotClickSameClose = LuaDLL.lua_toboolean(L, 3);
				uimanager3.DestroyPlane(panelName3, hasNotClickSameClose);
				result = 0;
			}
			else if (num == 3 && TypeChecker.CheckTypes<string, bool>(L, 2))
			{
				UIManager uimanager4 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string panelName4 = ToLua.ToString(L, 2);
				bool hasNotClickSameClose2 = LuaDLL.lua_toboolean(L, 3);
				uimanager4.DestroyPlane(panelName4, hasNotClickSameClose2);
				result = 0;
			}
			else
			{
				// Reached when the count is not 2 or 3, or when the types fit no overload, for
				// example a number as the panel. The Lua caller then gets an error rather than a
				// quiet no-op.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIManager.DestroyPlane");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Picks an overload by argument count only, with no type test. At count 3 the third value must
	/// be a real boolean, because luaL_checkboolean rejects other types, unlike the truthiness read
	/// DestroyPlane uses. A two-argument call passes false for destroyCache.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestroyCanvas(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string canvasName = ToLua.CheckString(L, 2);
				uimanager.DestroyCanvas(canvasName, false);
				result = 0;
			}
			else if (num == 3)
			{
				UIManager uimanager2 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string canvasName2 = ToLua.CheckString(L, 2);
				bool destroyCache = LuaDLL.luaL_checkboolean(L, 3);
				uimanager2.DestroyCanvas(canvasName2, destroyCache);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIManager.DestroyCanvas");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns the plane object for a name. With two arguments showIfNotActive defaults to false; a
	/// third argument must be a boolean. The result is always pushed, so Lua receives whatever
	/// UIManager.GetPlane returns for an unknown name.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlane(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string name = ToLua.CheckString(L, 2);
				ZenretecPlane plane = uimanager.GetPlane(name, false);
				ToLua.PushSealed<ZenretecPlane>(L, plane);
				result = 1;
			}
			else if (num == 3)
			{
				UIManager uimanager2 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string name2 = ToLua.CheckString(L, 2);
				bool showIfNotActive = LuaDLL.luaL_checkboolean(L, 3);
				ZenretecPlane plane2 = uimanager2.GetPlane(name2, showIfNotActive);
				ToLua.PushSealed<ZenretecPlane>(L, plane2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIManager.GetPlane");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// CheckArgsCount raises a Lua error unless exactly two values (self plus the name) are on the
	/// stack, so extra trailing arguments are rejected rather than ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlaneGameObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string planeName = ToLua.CheckString(L, 2);
			GameObject planeGameObject = uimanager.GetPlaneGameObject(planeName);
			ToLua.PushSealed<GameObject>(L, planeGameObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlaneTransform(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string planeName = ToLua.CheckString(L, 2);
			Transform planeTransform = uimanager.GetPlaneTransform(planeName);
			// Transform goes through the UnityEngine.Object overload of Push, so the pushed
			// wrapper follows the object's runtime type, for example a RectTransform. PushSealed,
			// used elsewhere, binds to the declared type instead.
			ToLua.Push(L, (UnityEngine.Object)planeTransform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlaneRectTransform(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string planeName = ToLua.CheckString(L, 2);
			RectTransform planeRectTransform = uimanager.GetPlaneRectTransform(planeName);
			ToLua.PushSealed<RectTransform>(L, planeRectTransform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only self. The key list comes back to Lua as a List&lt;string&gt; userdata, not a Lua
	/// table, so scripts index it through the List bindings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAllCanvasKeys(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			List<string> list = uimanager.GetAllCanvasKeys();
			ToLua.PushSealed<List<string>>(L, list);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCanvasGo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string canvasName = ToLua.CheckString(L, 2);
			GameObject canvasGo = uimanager.GetCanvasGo(canvasName);
			ToLua.PushSealed<GameObject>(L, canvasGo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Needs exactly three values: self, a canvas name and a parent Transform. The boolean from
	/// UIManager.LoadCanvas is pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadCanvas(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string name = ToLua.CheckString(L, 2);
			// The generic CheckObject overload validates that index 3 holds a Transform and raises
			// a Lua error otherwise.
			Transform father = (Transform)ToLua.CheckObject<Transform>(L, 3);
			bool o = uimanager.LoadCanvas(name, father);
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Supports seven shapes, chosen by count and then by type, in this order: (enum), (string,
	/// string), (enum, string), (enum, LayerEnum), then the same three-argument forms plus a reload
	/// flag. The reload flag is false wherever it is left out.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPlane(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				// The two-argument form checks index 2 as a PanelEnum outright and uses the parent
				// "CentreLayer". A plain string panel name with no parent therefore raises an
				// error instead of matching a string overload.
				UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panel = (PanelEnum)ToLua.CheckObject(L, 2, typeof(PanelEnum));
				GameObject gameObject = uimanager.LoadPlane(panel, "CentreLayer", false);
				ToLua.PushSealed<GameObject>(L, gameObject);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<string, string>(L, 2))
			{
				UIManager uimanager2 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				// Both string slots were already type-checked, so the faster unchecked reads are
				// used. The same holds for the ToObject/ToString reads in the branches below.
				string panel2 = ToLua.ToString(L, 2);
				string parent = ToLua.ToString(L, 3);
				GameObject gameObject2 = uimanager2.LoadPlane(panel2, parent, false);
				ToLua.PushSealed<GameObject>(L, gameObject2);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<PanelEnum, string>(L, 2))
			{
				UIManager uimanager3 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panel3;
				panel3 = (PanelEnum)ToLua.ToObject(L, 2);
				string parent2 = ToLua.ToString(L, 3);
				GameObject gameObject3 = uimanager3.LoadPlane(panel3, parent2, false);
				ToLua.PushSealed<GameObject>(L, gameObject3);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<PanelEnum, LayerEnum>(L, 2))
			{
				UIManager uimanager4 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panel4;
				panel4 = (PanelEnum)ToLua.ToObject(L, 2);
				LayerEnum layer;
				// The LayerEnum branch is tested after (PanelEnum, string), so a string parent
				// wins whenever both checks could match the stack.
				layer = (LayerEnum)ToLua.ToObject(L, 3);
				GameObject gameObject4 = uimanager4.LoadPlane(panel4, layer, false);
				ToLua.PushSealed<GameObject>(L, gameObject4);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string, string, bool>(L, 2))
			{
				UIManager uimanager5 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string panel5 = ToLua.ToString(L, 2);
				string parent3 = ToLua.ToString(L, 3);
				// The reload flag uses Lua truthiness, so passing nil or leaving a value falsey
				// keeps the canvas, and any other value reloads it.
				bool bReLoadCanvas = LuaDLL.lua_toboolean(L, 4);
				GameObject gameObject5 = uimanager5.LoadPlane(panel5, parent3, bReLoadCanvas);
				ToLua.PushSealed<GameObject>(L, gameObject5);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<PanelEnum, string, bool>(L, 2))
			{
				UIManager uimanager6 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panel6;
				panel6 = (PanelEnum)ToLua.ToObject(L, 2);
				string parent4 = ToLua.ToString(L, 3);
				bool bReLoadCanvas2 = LuaDLL.lua_toboolean(L, 4);
				GameObject gameObject6 = uimanager6.LoadPlane(panel6, parent4, bReLoadCanvas2);
				ToLua.PushSealed<GameObject>(L, gameObject6);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<PanelEnum, LayerEnum, bool>(L, 2))
			{
				UIManager uimanager7 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				PanelEnum panel7;
				panel7 = (PanelEnum)ToLua.ToObject(L, 2);
				LayerEnum layer2;
				layer2 = (LayerEnum)ToLua.ToObject(L, 3);
				bool bReLoadCanvas3 = LuaDLL.lua_toboolean(L, 4);
				GameObject gameObject7 = uimanager7.LoadPlane(panel7, layer2, bReLoadCanvas3);
				ToLua.PushSealed<GameObject>(L, gameObject7);
				result = 1;
			}
			else
			{
				// Covers counts other than 2 to 4 and type combinations none of the branches
				// accept, such as (string, LayerEnum).
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIManager.LoadPlane");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only self and pushes nothing, so the Lua call has no return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAllPanel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			uimanager.RemoveAllPanel();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Wraps a static UIManager method, so there is no self on the stack. Lua calls it with a dot
	/// as UIManager.BindButtonEvent(owner, button, fn), and index 1 is the owning MonoBehaviour.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindButtonEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MonoBehaviour go = (MonoBehaviour)ToLua.CheckObject<MonoBehaviour>(L, 1);
			ZenretecButton btn = (ZenretecButton)ToLua.CheckObject<ZenretecButton>(L, 2);
			// CheckDelegate turns the Lua function at index 3 into a ButtonEvent delegate, so the
			// C# button event can later call back into Lua.
			ButtonEvent evt = (ButtonEvent)ToLua.CheckDelegate<ButtonEvent>(L, 3);
			UIManager.BindButtonEvent(go, btn, evt);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static binding with two arguments: the TransparentButton and a Lua function converted to its
	/// nested ButtonEvent delegate type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindTransParentButtonEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TransparentButton button = (TransparentButton)ToLua.CheckObject<TransparentButton>(L, 1);
			TransparentButton.ButtonEvent action = (TransparentButton.ButtonEvent)ToLua.CheckDelegate<TransparentButton.ButtonEvent>(L, 2);
			UIManager.BindTransParentButtonEvent(button, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static binding. The Lua function becomes an Action&lt;bool, GameObject&gt;, so the Lua
	/// handler receives the toggle state first and then a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindToggleEvent(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ZenretecToggle button = (ZenretecToggle)ToLua.CheckObject<ZenretecToggle>(L, 1);
			Action<bool, GameObject> action = (Action<bool, GameObject>)ToLua.CheckDelegate<Action<bool, GameObject>>(L, 2);
			UIManager.BindToggleEvent(button, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static binding like BindButtonEvent, but it accepts any UnityEngine.UI Button and converts
	/// the Lua function to the ZenretecButtonMessage.ButtonEvent delegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BindButtonMessage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MonoBehaviour go = (MonoBehaviour)ToLua.CheckObject<MonoBehaviour>(L, 1);
			Button btn = (Button)ToLua.CheckObject<Button>(L, 2);
			ZenretecButtonMessage.ButtonEvent evt = (ZenretecButtonMessage.ButtonEvent)ToLua.CheckDelegate<ZenretecButtonMessage.ButtonEvent>(L, 3);
			UIManager.BindButtonMessage(go, btn, evt);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The overload is decided only by the type at index 3, and the two overloads return different
	/// things. A string holder name yields a boolean, while a Transform holder yields the loaded
	/// GameObject. Scripts must expect the result type that matches the argument they pass.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadGameObject(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The string test is made first, so a value that passes the string check never reaches
			// the Transform branch.
			if (num == 3 && TypeChecker.CheckTypes<string>(L, 3))
			{
				UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				// The name at index 2 is not pre-checked by CheckTypes, so the checked read here
				// is what rejects a non-string name.
				string name = ToLua.CheckString(L, 2);
				string holdParent = ToLua.ToString(L, 3);
				bool o = uimanager.LoadGameObject(name, holdParent);
				LuaDLL.lua_pushboolean(L, o);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes<Transform>(L, 3))
			{
				UIManager uimanager2 = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
				string name2 = ToLua.CheckString(L, 2);
				Transform holdPanel = (Transform)ToLua.ToObject(L, 3);
				GameObject o2 = uimanager2.LoadGameObject(name2, holdPanel);
				ToLua.PushSealed<GameObject>(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIManager.LoadGameObject");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPrefab(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string name = ToLua.CheckString(L, 2);
			UnityEngine.Object prefab = uimanager.GetPrefab(name);
			// The prefab is pushed as a UnityEngine.Object, so its Lua type follows the loaded
			// asset's runtime type rather than a fixed one.
			ToLua.Push(L, prefab);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Needs exactly self and an icon name, and returns the Sprite from UIManager.GetIcon as a
	/// Sprite userdata.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetIcon(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string name = ToLua.CheckString(L, 2);
			Sprite icon = uimanager.GetIcon(name);
			ToLua.PushSealed<Sprite>(L, icon);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static: index 1 is the root Transform, not a UIManager. All three arguments are checked,
	/// including the Lua callback converted to a parameterless Action.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckClosePlane(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Transform root = (Transform)ToLua.CheckObject<Transform>(L, 1);
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			Action action = (Action)ToLua.CheckDelegate<Action>(L, 3);
			UIManager.CheckClosePlane(root, go, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static check of a parent Transform against a GameObject. It pushes
	/// UIManager.FindGameObject's boolean result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindGameObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Transform parent = (Transform)ToLua.CheckObject<Transform>(L, 1);
			GameObject go = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
			bool o = UIManager.FindGameObject(parent, go);
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static conversion that takes a Transform and a world position, and returns a Vector3 pushed
	/// back as a Lua Vector3 value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WorldToUIPoint(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Transform trans = (Transform)ToLua.CheckObject<Transform>(L, 1);
			// Uses the To* read, unlike the Check* reads used for the object arguments, so the
			// Vector3 slot is read without the checked variant's up-front type validation.
			Vector3 worldPos = ToLua.ToVector3(L, 2);
			Vector3 o = UIManager.WorldToUIPoint(trans, worldPos);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static with two arguments. Index 1 decides the overload: a Transform (a camera's transform)
	/// or a Canvas, each paired with a Vector3 at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SpaceWorldPositionToUIWorldPosition(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// CheckTypes validates both slots starting at index 1, because there is no self on the
			// stack for this static method.
			if (num == 2 && TypeChecker.CheckTypes<Transform, Vector3>(L, 1))
			{
				Transform modelCamera = (Transform)ToLua.ToObject(L, 1);
				Vector3 worldPos = ToLua.ToVector3(L, 2);
				Vector3 o = UIManager.SpaceWorldPositionToUIWorldPosition(modelCamera, worldPos);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 2 && TypeChecker.CheckTypes<Canvas, Vector3>(L, 1))
			{
				Canvas canvas = (Canvas)ToLua.ToObject(L, 1);
				Vector3 modelPos = ToLua.ToVector3(L, 2);
				Vector3 o2 = UIManager.SpaceWorldPositionToUIWorldPosition(canvas, modelPos);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				// Raised when the count is not 2 or when index 1 is neither a Transform nor a
				// Canvas, such as a GameObject.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: UIManager.SpaceWorldPositionToUIWorldPosition");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards an explicit OnDestroy call from Lua to the instance passed as self, taking exactly
	/// one argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDestroy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIManager uimanager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			uimanager.OnDestroy();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Goes through UIManagerLuaEx with the UIManager as its first parameter, so Lua still calls it
	/// with a colon even though UIManager has no such method of its own. It takes a root name, a
	/// child name and a position, and pushes the Vector3 the helper returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Position(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string buttonName = ToLua.CheckString(L, 3);
			Vector3 pos = ToLua.ToVector3(L, 4);
			Vector3 o = UIManagerLuaEx.Position(uiManager, parentRootName, buttonName, pos);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LocalPosition(IntPtr L)
	{
		int result;
		try
		{
			// Same four-value shape as Position, but it goes to UIManagerLuaEx.LocalPosition. Both
			// need exactly four stack values, including self.
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string buttonName = ToLua.CheckString(L, 3);
			Vector3 pos = ToLua.ToVector3(L, 4);
			Vector3 o = UIManagerLuaEx.LocalPosition(uiManager, parentRootName, buttonName, pos);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Helper-backed lookup of a child's RectTransform under a named root. Both names must be
	/// strings, or a Lua error is raised before the helper runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRectTransform(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string buttonName = ToLua.CheckString(L, 3);
			RectTransform rectTransform = UIManagerLuaEx.GetRectTransform(uiManager, parentRootName, buttonName);
			ToLua.PushSealed<RectTransform>(L, rectTransform);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Helper-backed lookup of a GameObject under a root name, pushed with the sealed GameObject
	/// binding.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetGameObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string gameObjectName = ToLua.CheckString(L, 3);
			GameObject gameObject = UIManagerLuaEx.GetGameObject(uiManager, parentRootName, gameObjectName);
			ToLua.PushSealed<GameObject>(L, gameObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Returns the helper's active-state boolean for a child named under a root. It needs exactly
	/// self and two strings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ActiveSelf(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string gameObjectName = ToLua.CheckString(L, 3);
			bool flag = UIManagerLuaEx.ActiveSelf(uiManager, parentRootName, gameObjectName);
			LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The state must be a genuine Lua boolean: luaL_checkboolean raises an error for nil or
	/// numbers instead of treating them as truthy.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetActive(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string gameObjectName = ToLua.CheckString(L, 3);
			bool state = LuaDLL.luaL_checkboolean(L, 4);
			UIManagerLuaEx.SetActive(uiManager, parentRootName, gameObjectName, state);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Sets a text element's content through the helper. All three strings are checked, so passing
	/// a number as the text raises an error and is not turned into a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Txt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string txtName = ToLua.CheckString(L, 3);
			string txt = ToLua.CheckString(L, 4);
			UIManagerLuaEx.Txt(uiManager, parentRootName, txtName, txt);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Index 4 must be a Sprite userdata, such as one returned by GetIcon; the checked read rejects
	/// anything else.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetImage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string imgGoName = ToLua.CheckString(L, 3);
			Sprite sp = (Sprite)ToLua.CheckObject(L, 4, typeof(Sprite));
			UIManagerLuaEx.SetImage(uiManager, parentRootName, imgGoName, sp);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Panel-level variant of ActiveSelf that takes just a panel name, with no child name, and
	/// pushes a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ActiveSelfPanel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string panelName = ToLua.CheckString(L, 2);
			bool flag = UIManagerLuaEx.ActiveSelfPanel(uiManager, panelName);
			LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Panel-level visibility switch. The flag is read with luaL_checkboolean, so it must be true
	/// or false.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetActivePanel(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			bool flag = LuaDLL.luaL_checkboolean(L, 3);
			UIManagerLuaEx.SetActivePanel(uiManager, parentRootName, flag);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Mirrors AddSliderEvt with the same argument shape. The Lua function is converted to an
	/// Action&lt;float, GameObject&gt; again before the helper is asked to remove it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveSliderEvt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string sliderGoName = ToLua.CheckString(L, 3);
			Action<float, GameObject> action = (Action<float, GameObject>)ToLua.CheckDelegate<Action<float, GameObject>>(L, 4);
			UIManagerLuaEx.RemoveSliderEvt(uiManager, parentRootName, sliderGoName, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Registers a slider callback through the helper. The Lua handler receives the slider value as
	/// a float and then a GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddSliderEvt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string sliderGoName = ToLua.CheckString(L, 3);
			Action<float, GameObject> action = (Action<float, GameObject>)ToLua.CheckDelegate<Action<float, GameObject>>(L, 4);
			UIManagerLuaEx.AddSliderEvt(uiManager, parentRootName, sliderGoName, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Registers a toggle callback by root and child name. Its delegate shape matches
	/// BindToggleEvent's, but the target is found by name rather than passed in.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddTogEvt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string togGoName = ToLua.CheckString(L, 3);
			Action<bool, GameObject> action = (Action<bool, GameObject>)ToLua.CheckDelegate<Action<bool, GameObject>>(L, 4);
			UIManagerLuaEx.AddTogEvt(uiManager, parentRootName, togGoName, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Needs exactly five values, all checked: self, two names, the owning MonoBehaviour and a
	/// UIEventType. No callback is passed, so removal is decided by those values alone.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveMEvt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string buttonGoName = ToLua.CheckString(L, 3);
			MonoBehaviour parent = (MonoBehaviour)ToLua.CheckObject<MonoBehaviour>(L, 4);
			UIEventType type = (UIEventType)ToLua.CheckObject(L, 5, typeof(UIEventType));
			UIManagerLuaEx.RemoveMEvt(uiManager, parentRootName, buttonGoName, parent, type);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The widest binding, at six arguments. Beyond RemoveMEvt's values it takes a Lua function
	/// converted to ButtonEvent, the same delegate type BindButtonEvent uses.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddMEvt(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 6);
			UIManager uiManager = (UIManager)ToLua.CheckObject(L, 1, typeof(UIManager));
			string parentRootName = ToLua.CheckString(L, 2);
			string buttonGoName = ToLua.CheckString(L, 3);
			MonoBehaviour parent = (MonoBehaviour)ToLua.CheckObject<MonoBehaviour>(L, 4);
			UIEventType type = (UIEventType)ToLua.CheckObject(L, 5, typeof(UIEventType));
			ButtonEvent action = (ButtonEvent)ToLua.CheckDelegate<ButtonEvent>(L, 6);
			UIManagerLuaEx.AddMEvt(uiManager, parentRootName, buttonGoName, parent, type, action);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Getter for the static Instance property. It reads no arguments and pushes whatever
	/// UIManager.Instance holds at call time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.PushSealed<UIManager>(L, UIManager.Instance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Property getter invoked by tolua with the object being indexed at index 1. obj is declared
	/// outside the try so the catch can pass it along with the error message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defaultIcon(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check. If index 1 is nil, the cast yields null and the
			// property access throws, and the catch reports the "attempt to index" message instead
			// of a raw exception.
			obj = ToLua.ToObject(L, 1);
			Sprite defaultIcon = ((UIManager)obj).defaultIcon;
			ToLua.PushSealed<Sprite>(L, defaultIcon);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultIcon on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Property setter: index 1 is the object being assigned to and index 2 the new value. Nothing
	/// is pushed, so it returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_defaultIcon(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIManager uimanager = (UIManager)obj;
			// The new value must be a Sprite userdata, or a Lua error is raised before the
			// assignment.
			Sprite defaultIcon = (Sprite)ToLua.CheckObject(L, 2, typeof(Sprite));
			uimanager.defaultIcon = defaultIcon;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultIcon on a nil value");
		}
		return result;
	}
}
