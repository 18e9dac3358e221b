/*
 * Makes quicksdk.QuickSDKListener callable from Lua through the LuaInterface bridge. Register
 * hands a table of static callbacks, keyed by their Lua names, to LuaScriptMgr.RegisterLib with
 * MonoBehaviour as the base type. Each callback reads the Lua stack, where the listener sits at
 * index 1 and an optional argument at index 2. It picks a C# overload by argument count or
 * argument type, then invokes it. Scripts can reach these names only after Register has run on the
 * Lua state, and "New" always raises an error.
 */
using System;
using LuaInterface;

public class quicksdk_QuickSDKListenerWrap
{
	/// <summary>
	/// Builds the name-to-callback table for the Lua side; "__eq" installs Lua_Eq as the equality
	/// metamethod, so == between two listeners in Lua runs that method.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("onInitSuccess", onInitSuccess),
			new LuaMethod("onInitFailed", onInitFailed),
			new LuaMethod("onLoginSuccess", onLoginSuccess),
			new LuaMethod("onSwitchAccountSuccess", onSwitchAccountSuccess),
			new LuaMethod("onLoginFailed", onLoginFailed),
			new LuaMethod("onLogoutSuccess", onLogoutSuccess),
			new LuaMethod("onPaySuccess", onPaySuccess),
			new LuaMethod("onPayFailed", onPayFailed),
			new LuaMethod("onPayCancel", onPayCancel),
			new LuaMethod("onExitSuccess", onExitSuccess),
			new LuaMethod("New", _Createquicksdk_QuickSDKListener),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The listener exposes no fields to Lua, so the field table is empty.
		LuaField[] fields = new LuaField[0];

		// Registers the table under the dotted Lua name quicksdk.QuickSDKListener, tied to the C#
		// type and to MonoBehaviour as its base.
		LuaScriptMgr.RegisterLib(L, "quicksdk.QuickSDKListener", typeof(quicksdk.QuickSDKListener), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _Createquicksdk_QuickSDKListener(IntPtr L)
	{
		// luaL_error raises a Lua error instead of returning normally, so the return below is
		// there only to satisfy the C# signature.
		LuaDLL.luaL_error(L, "quicksdk.QuickSDKListener class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Cached Type object that GetClassType pushes to Lua.
	/// </summary>
	static Type classType = typeof(quicksdk.QuickSDKListener);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// One value is pushed, so the method returns 1 to tell Lua how many results it left.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static quicksdk.QuickSDKListener GetSelf(IntPtr L)
	{
		// Index 1 holds the receiver of a colon call such as listener:onInitSuccess(), and the
		// helper casts it to the listener type.
		return (quicksdk.QuickSDKListener)LuaScriptMgr.GetUnityObjectSelf(L, 1, "quicksdk.QuickSDKListener");
	}

	static bool IsCall(IntPtr L, int count, Type argType)
	{
		// True only when the stack holds exactly two values: the listener at 1 and a value
		// matching argType at 2. For example, listener:onPaySuccess("ok") gives count 2 with a
		// string at 2.
		return count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(quicksdk.QuickSDKListener), argType);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onInitSuccess(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// A count of 1 means no argument was passed and selects the parameterless overload. A
		// count of 2 reads slot 2 through GetLuaString without the type check that IsCall
		// performs.
		if (count == 1)
		{
			GetSelf(L).onInitSuccess();
			return 0;
		}
		else if (count == 2)
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetLuaString(L, 2);
			obj.onInitSuccess(message);
			return 0;
		}

		// Any other count, such as 0 or 3, ends in a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onInitSuccess");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onInitFailed(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The string overload is tested first and the ErrorMsg overload second. A wrong count or
		// any other argument type falls through to the error below.
		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onInitFailed(message);
			// Returning 0 means the callback leaves no results for Lua.
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.ErrorMsg)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			// The argument at 2 has already passed CheckTypes for ErrorMsg, and this line casts it
			// to that type.
			quicksdk.ErrorMsg error = (quicksdk.ErrorMsg)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onInitFailed(error);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onInitFailed");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onLoginSuccess(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Same dispatch as onInitFailed, but the typed overload takes a UserInfo.
		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onLoginSuccess(message);
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.UserInfo)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			quicksdk.UserInfo userInfo = (quicksdk.UserInfo)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onLoginSuccess(userInfo);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onLoginSuccess");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onSwitchAccountSuccess(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Mirrors onLoginSuccess: a string or a UserInfo, tried in that order.
		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onSwitchAccountSuccess(message);
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.UserInfo)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			quicksdk.UserInfo userInfo = (quicksdk.UserInfo)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onSwitchAccountSuccess(userInfo);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onSwitchAccountSuccess");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onLoginFailed(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// A string or an ErrorMsg, tested in that order.
		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onLoginFailed(message);
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.ErrorMsg)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			quicksdk.ErrorMsg error = (quicksdk.ErrorMsg)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onLoginFailed(error);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onLoginFailed");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onLogoutSuccess(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Same count-based dispatch as onInitSuccess: 1 value for no argument, 2 values for a
		// message read with GetLuaString.
		if (count == 1)
		{
			GetSelf(L).onLogoutSuccess();
			return 0;
		}
		else if (count == 2)
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetLuaString(L, 2);
			obj.onLogoutSuccess(message);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onLogoutSuccess");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onPaySuccess(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// The three pay callbacks share this shape: a string message, or else a PayResult at 2.
		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onPaySuccess(message);
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.PayResult)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			quicksdk.PayResult result = (quicksdk.PayResult)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onPaySuccess(result);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onPaySuccess");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onPayFailed(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onPayFailed(message);
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.PayResult)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			quicksdk.PayResult result = (quicksdk.PayResult)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onPayFailed(result);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onPayFailed");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onPayCancel(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (IsCall(L, count, typeof(string)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetString(L, 2);
			obj.onPayCancel(message);
			return 0;
		}
		else if (IsCall(L, count, typeof(quicksdk.PayResult)))
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			quicksdk.PayResult result = (quicksdk.PayResult)LuaScriptMgr.GetLuaObject(L, 2);
			obj.onPayCancel(result);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onPayCancel");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onExitSuccess(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Count-based dispatch like onLogoutSuccess.
		if (count == 1)
		{
			GetSelf(L).onExitSuccess();
			return 0;
		}
		else if (count == 2)
		{
			quicksdk.QuickSDKListener obj = GetSelf(L);
			string message = LuaScriptMgr.GetLuaString(L, 2);
			obj.onExitSuccess(message);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: quicksdk.QuickSDKListener.onExitSuccess");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Requires exactly two operands, as the __eq metamethod supplies.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-cast leaves null for any value that is not a UnityEngine.Object, so such an
		// operand compares like null.
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, so two references to the same listener
		// push true.
		bool equal = left == right;
		LuaScriptMgr.Push(L, equal);
		return 1;
	}
}
