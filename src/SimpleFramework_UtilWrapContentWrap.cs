/*
 * Exposes SimpleFramework.UtilWrapContent to Lua through LuaInterface. Register builds tables of
 * method and field callbacks and passes them to LuaScriptMgr.RegisterLib, naming UIWrapContent as
 * the base type. Each callback reads its arguments from the Lua stack L, with the target instance
 * at index 1. It then calls the matching member and returns the number of values it pushed back.
 * The itemEnd getter and setter raise a Lua error when index 1 does not resolve to an instance.
 * Lua cannot construct the type, since "New" only raises an error.
 */
using System;
using LuaInterface;

public class SimpleFramework_UtilWrapContentWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("addItem", addItem),
			new LuaMethod("insertItem", insertItem),
			new LuaMethod("removeItem", removeItem),
			new LuaMethod("SetDataObjs", SetDataObjs),
			new LuaMethod("refresh", refresh),
			new LuaMethod("updateing", updateing),
			new LuaMethod("OnDestroy", OnDestroy),
			new LuaMethod("New", _CreateSimpleFramework_UtilWrapContent),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("itemEnd", get_itemEnd, set_itemEnd),
		};

		LuaScriptMgr.RegisterLib(L, "SimpleFramework.UtilWrapContent", typeof(SimpleFramework.UtilWrapContent), methods, fields, typeof(UIWrapContent));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSimpleFramework_UtilWrapContent(IntPtr L)
	{
		LuaDLL.luaL_error(L, "SimpleFramework.UtilWrapContent class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// This pushes the static classType field, so Lua receives the Type object rather than an
		// instance.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_itemEnd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table at index 1 that yields no object is reported as an unknown member. Any other
			// value, such as nil, is reported as indexing a nil value.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemEnd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemEnd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.itemEnd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_itemEnd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name itemEnd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index itemEnd on a nil value");
			}
		}

		// The new value is read from index 3, after the object and the member name.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		// A non-function value is converted through GetNetObject as an existing System.Action. A
		// Lua function is wrapped in a closure instead.
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 obj.itemEnd = (System.Action)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Action));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// The closure keeps a reference to func and calls it with no arguments each time
			// itemEnd is invoked.
			obj.itemEnd = () =>
			{
				func.Call();
			};
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addItem(IntPtr L)
	{
		// The count includes the self object, so 2 means the instance plus one item of any type.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 2);
		obj.addItem(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int insertItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 2);
		// The Lua number is cast to int, which truncates toward zero; for example, 2.7 becomes 2.
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.insertItem(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		System.Object arg0 = LuaScriptMgr.GetVarObject(L, 2);
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.removeItem(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDataObjs(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		// The list is fetched as a .NET List<object> through GetNetObject, so it is not built here
		// from a Lua table.
		System.Collections.Generic.List<System.Object> arg0 = (System.Collections.Generic.List<System.Object>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<System.Object>));
		System.Boolean arg1 = LuaScriptMgr.GetBoolean(L, 3);
		obj.SetDataObjs(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int refresh(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		obj.refresh();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateing(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		obj.updateing();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDestroy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.UtilWrapContent obj = (SimpleFramework.UtilWrapContent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.UtilWrapContent");
		obj.OnDestroy();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object l = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object r = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// The comparison uses UnityEngine.Object's equality operator. Values that are not
		// UnityEngine.Object become null through the as cast, so two such values compare equal.
		bool o = l == r;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// This field is shared by GetClassType and matches the type given to RegisterLib.
	/// </summary>
	static Type classType = typeof(SimpleFramework.UtilWrapContent);
}
