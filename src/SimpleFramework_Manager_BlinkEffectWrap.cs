/// <summary>
/// Exposes the BlinkEffect MonoBehaviour to Lua scripts through a registration table of C#
/// callbacks. Register pairs each Lua-visible name with a static callback and hands both tables to
/// LuaScriptMgr.RegisterLib, with MonoBehaviour as the base type. Every callback reads its
/// arguments from the Lua stack, where slot 1 holds the target object. Field getters push one
/// value, setters read the new value from slot 3, and the Blink, FadeIn and FadeOut wrappers turn
/// Lua functions into System.Action callbacks before calling the component. The only shared state
/// is the static classType, which GetClassType returns.
/// </summary>
public class SimpleFramework_Manager_BlinkEffectWrap
{
	public static void Register(System.IntPtr L)
	{
		// Lua method names mapped to their C# callbacks. "New" is included only so that calling it
		// from Lua fails with a clear message, and "__eq" gives Lua's == operator the equality
		// rule in Lua_Eq.
		LuaInterface.LuaMethod[] methods = new LuaInterface.LuaMethod[]
		{
			new LuaInterface.LuaMethod("Blink", Blink),
			new LuaInterface.LuaMethod("FadeIn", FadeIn),
			new LuaInterface.LuaMethod("FadeOut", FadeOut),
			new LuaInterface.LuaMethod("New", _CreateSimpleFramework_Manager_BlinkEffect),
			new LuaInterface.LuaMethod("GetClassType", GetClassType),
			new LuaInterface.LuaMethod("__eq", Lua_Eq),
		};

		// Each field entry pairs a getter with a setter, so all eight fields can be both read and
		// written from Lua.
		LuaInterface.LuaField[] fields = new LuaInterface.LuaField[]
		{
			new LuaInterface.LuaField("standard", get_standard, set_standard),
			new LuaInterface.LuaField("curved", get_curved, set_curved),
			new LuaInterface.LuaField("smoothness", get_smoothness, set_smoothness),
			new LuaInterface.LuaField("curvature", get_curvature, set_curvature),
			new LuaInterface.LuaField("time", get_time, set_time),
			new LuaInterface.LuaField("fadeOutDelay", get_fadeOutDelay, set_fadeOutDelay),
			new LuaInterface.LuaField("fadeInCurve", get_fadeInCurve, set_fadeInCurve),
			new LuaInterface.LuaField("fadeOutCurve", get_fadeOutCurve, set_fadeOutCurve),
		};
		
		// Registers the type under its dotted Lua name with MonoBehaviour as its base type, so
		// members not listed above are looked up through the MonoBehaviour registration.
		LuaScriptMgr.RegisterLib(L, "SimpleFramework.Manager.BlinkEffect", typeof(SimpleFramework.Manager.BlinkEffect), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSimpleFramework_Manager_BlinkEffect(System.IntPtr L)
	{
		// The component cannot be created from Lua. luaL_error raises a Lua error, so the return
		// below is never reached by a normal return.
		LuaInterface.LuaDLL.luaL_error(L, "SimpleFramework.Manager.BlinkEffect class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Pushes the static classType field, so Lua gets the same System.Type on every call, and
		// the return of 1 tells Lua one value was pushed.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_standard(System.IntPtr L)
	{
		// Slot 1 holds the object being indexed. A null result stays null through the cast and is
		// handled by the check below.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			// The error text depends on what slot 1 held. A table means Lua code asked this
			// wrapper for a name it does not have, and anything else is reported as indexing a nil
			// value. luaL_error raises a Lua error, so the push below never runs with a null obj.
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name standard");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index standard on a nil value");
		}
		
		// The shader reference is pushed as a single return value, and the return of 1 tells Lua
		// one value is on the stack.
		LuaScriptMgr.Push(L, obj.standard);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_curved(System.IntPtr L)
	{
		// Uses the same null and table check as get_standard, with this field's name in the
		// messages.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name curved");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index curved on a nil value");
		}
		
		// Returns the second shader reference, pushed the same way as standard.
		LuaScriptMgr.Push(L, obj.curved);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_smoothness(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name smoothness");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index smoothness on a nil value");
		}
		
		// The float is pushed as a Lua number.
		LuaScriptMgr.Push(L, obj.smoothness);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_curvature(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name curvature");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index curvature on a nil value");
		}
		
		// Follows the same pattern as get_smoothness for this float field.
		LuaScriptMgr.Push(L, obj.curvature);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_time(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name time");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index time on a nil value");
		}
		
		// Returns the float time field as a Lua number, using the same pattern as the other float
		// getters.
		LuaScriptMgr.Push(L, obj.time);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_fadeOutDelay(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fadeOutDelay");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fadeOutDelay on a nil value");
		}
		
		// Returns the float delay as a Lua number.
		LuaScriptMgr.Push(L, obj.fadeOutDelay);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_fadeInCurve(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fadeInCurve");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fadeInCurve on a nil value");
		}
		
		// AnimationCurve is not a Lua number or a Unity object, so it goes through PushObject
		// rather than Push and reaches Lua as a wrapped .NET object.
		LuaScriptMgr.PushObject(L, obj.fadeInCurve);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_fadeOutCurve(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fadeOutCurve");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fadeOutCurve on a nil value");
		}
		
		// Pushed through PushObject for the same reason as fadeInCurve.
		LuaScriptMgr.PushObject(L, obj.fadeOutCurve);
		return 1;
	}
	
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_standard(System.IntPtr L)
	{
		// Setters receive the object, the key and the new value, so slot 1 is the target and slot
		// 3 is the value. Slot 2, the key, is never read.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name standard");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index standard on a nil value");
		}
		
		// Reads slot 3 as a Unity object of type Shader. The return of 0 tells Lua nothing was
		// pushed.
		obj.standard = (UnityEngine.Shader)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Shader));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_curved(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name curved");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index curved on a nil value");
		}
		
		// Sets the second shader field the same way as set_standard.
		obj.curved = (UnityEngine.Shader)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Shader));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_smoothness(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name smoothness");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index smoothness on a nil value");
		}
		
		// The Lua number arrives as a double and is narrowed to float, so a value such as 0.1 is
		// stored as the nearest float.
		obj.smoothness = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_curvature(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name curvature");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index curvature on a nil value");
		}
		
		// Narrowed from double to float, the same as smoothness.
		obj.curvature = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_time(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name time");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index time on a nil value");
		}
		
		// Narrowed to float before it is stored.
		obj.time = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_fadeOutDelay(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fadeOutDelay");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fadeOutDelay on a nil value");
		}
		
		// The delay is narrowed to float, the same as the other numeric setters.
		obj.fadeOutDelay = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_fadeInCurve(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fadeInCurve");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fadeInCurve on a nil value");
		}
		
		// Reads slot 3 as a .NET object of type AnimationCurve, the same kind that get_fadeInCurve
		// pushes.
		obj.fadeInCurve = (UnityEngine.AnimationCurve)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimationCurve));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_fadeOutCurve(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)o;
		
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);
			
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name fadeOutCurve");
			else
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index fadeOutCurve on a nil value");
		}
		
		// Stores the fade-out curve the same way set_fadeInCurve stores the fade-in curve.
		obj.fadeOutCurve = (UnityEngine.AnimationCurve)LuaScriptMgr.GetNetObject(L, 3, typeof(UnityEngine.AnimationCurve));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Blink(System.IntPtr L)
	{
		// Expects exactly three stack values: the component and two callbacks. For example,
		// obj:Blink(f, g) supplies all three.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Slot 1 is read as the component itself, as the receiver of a method call made with colon
		// syntax.
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.BlinkEffect");
		System.Action arg0 = null;
		LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);
		
		// A callback slot may hold a Lua function or an existing .NET Action. Anything that is not
		// a Lua function is read as an Action.
		if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}	
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The Lua function is wrapped in a closure, so the component sees an ordinary Action.
			// The closure holds the LuaFunction reference until the component drops the Action,
			// and anything the Lua function returns is discarded.
			arg0 = () =>
			{
				func.Call();
			};
		}
		
		System.Action arg1 = null;
		LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 3);
		
		// The second callback is converted by the same rule as the first.
		if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}	
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = () =>
			{
				func.Call();
			};
		}
		
		// The two converted callbacks are passed in stack order, with slot 2 first and slot 3
		// second. Nothing is returned to Lua.
		obj.Blink(arg0, arg1);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FadeIn(System.IntPtr L)
	{
		// Expects two stack values: the component and one callback.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.BlinkEffect");
		System.Action arg0 = null;
		LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);
		
		// The callback is converted with the same Lua-function-or-Action rule as in Blink.
		if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}	
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = () =>
			{
				func.Call();
			};
		}
		
		// Starts the fade-in with the converted callback and returns no values to Lua.
		obj.FadeIn(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FadeOut(System.IntPtr L)
	{
		// Takes the same argument shape as FadeIn: the component plus one callback.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.BlinkEffect obj = (SimpleFramework.Manager.BlinkEffect)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.BlinkEffect");
		System.Action arg0 = null;
		LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);
		
		if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (System.Action)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Action));
		}	
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = () =>
			{
				func.Call();
			};
		}
		
		// Runs the fade-out with the converted callback. Nothing is pushed back.
		obj.FadeOut(arg0);
		return 0;
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any value that is not a UnityEngine.Object into null. Two such values,
		// for example two plain tables, therefore compare equal below.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This comparison uses UnityEngine.Object's equality operator rather than plain reference
		// equality. The boolean result is pushed as the single return value of the __eq
		// metamethod.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
	
	/// <summary>
	/// Set once when the class is first used, and read only by GetClassType.
	/// </summary>
	static System.Type classType = typeof(SimpleFramework.Manager.BlinkEffect);
}
