/// <summary>
/// Exposes FenreLin.Event.EventMessage to Lua. Register binds a class table on a LuaState with its
/// methods, constructor and read-only properties, each pointing at one of the static callbacks
/// below. Each callback reads its arguments from the Lua stack at L, calls the C# member, pushes
/// one value and returns 1 as the result count. Any C# exception is caught and turned into a Lua
/// error by toluaL_exception.
/// </summary>
public class FenreLin_Event_EventMessageWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket the registrations, so everything registered between them
		// lands on this class table, with System.Object as its base.
		L.BeginClass(typeof(FenreLin.Event.EventMessage), typeof(System.Object), null);
		L.RegFunction("CheckData", new LuaInterface.LuaCSFunction(CheckData));
		L.RegFunction("CheckNewData", new LuaInterface.LuaCSFunction(CheckNewData));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateFenreLin_Event_EventMessage));
		// Mapping __tostring to op_ToString lets Lua's tostring() be used on an EventMessage.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Passing null as the setter gives no write path from Lua, so Data, Target, EventType,
		// NewData and Length are read-only there.
		L.RegVar("Data", new LuaInterface.LuaCSFunction(get_Data), null);
		L.RegVar("Target", new LuaInterface.LuaCSFunction(get_Target), null);
		L.RegVar("EventType", new LuaInterface.LuaCSFunction(get_EventType), null);
		L.RegVar("NewData", new LuaInterface.LuaCSFunction(get_NewData), null);
		L.RegVar("Length", new LuaInterface.LuaCSFunction(get_Length), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateFenreLin_Event_EventMessage(System.IntPtr L)
	{
		try
		{
			// New is called as a plain function, so the stack height is exactly the number of Lua
			// arguments.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The overload is picked by argument types, and this branch is tried first. For
			// example, New("Click", listener, {1, 2}) matches here, while New(listener, "Click",
			// 5) falls through to the next branch.
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.String, FenreLin.Event.EventListener, System.Object[]>(L, 1))
			{
				System.String arg0 = LuaInterface.ToLua.ToString(L, 1);
				FenreLin.Event.EventListener arg1 = (FenreLin.Event.EventListener)LuaInterface.ToLua.ToObject(L, 2);
				System.Object[] arg2 = LuaInterface.ToLua.ToObjectArray(L, 3);
				FenreLin.Event.EventMessage obj = new FenreLin.Event.EventMessage(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<FenreLin.Event.EventListener, System.String, System.Object>(L, 1))
			{
				FenreLin.Event.EventListener arg0 = (FenreLin.Event.EventListener)LuaInterface.ToLua.ToObject(L, 1);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 2);
				// ToVarObject accepts any Lua value, so the third argument of this overload may be
				// of any type.
				System.Object arg2 = LuaInterface.ToLua.ToVarObject(L, 3);
				FenreLin.Event.EventMessage obj = new FenreLin.Event.EventMessage(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other argument count or type order raises a Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FenreLin.Event.EventMessage.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckData(System.IntPtr L)
	{
		try
		{
			// Called as msg:CheckData(), so the one expected argument is the message itself.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error when argument 1 is not an EventMessage.
			FenreLin.Event.EventMessage obj = (FenreLin.Event.EventMessage)LuaInterface.ToLua.CheckObject<FenreLin.Event.EventMessage>(L, 1);
			System.Boolean o = obj.CheckData();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckNewData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FenreLin.Event.EventMessage obj = (FenreLin.Event.EventMessage)LuaInterface.ToLua.CheckObject<FenreLin.Event.EventMessage>(L, 1);
			System.Boolean o = obj.CheckNewData();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Data(System.IntPtr L)
	{
		// Declared outside the try so the catch can pass it, along with the nil-index message, to
		// toluaL_exception.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A value of another type fails this cast, and the exception is handled by the catch
			// below.
			System.Object ret = ((FenreLin.Event.EventMessage)o).Data;
			// Push chooses the Lua representation from the runtime type of Data.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Data on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Target(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FenreLin.Event.EventListener ret = ((FenreLin.Event.EventMessage)o).Target;
			// The listener goes to Lua as an object reference.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_EventType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.String ret = ((FenreLin.Event.EventMessage)o).EventType;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index EventType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_NewData(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The array is passed to Push as a whole.
			System.Object[] ret = ((FenreLin.Event.EventMessage)o).NewData;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index NewData on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Length(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Int32 ret = ((FenreLin.Event.EventMessage)o).Length;
			// Length reaches Lua as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Length on a nil value");
		}
	}
}
