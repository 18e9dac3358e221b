/*
 * Exposes the UIButtonColor.State enum to Lua as a library named "UIButtonColor.State", with one
 * function per named state plus IntToEnum for number conversion.
 */
using System;
using LuaInterface;

public class UIButtonColor_StateWrap
{
	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UIButtonColor.State", typeof(UIButtonColor.State), enums);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNormal(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIButtonColor.State.Normal);
		// Returning 1 tells Lua that the single pushed state is the function's result.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHover(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIButtonColor.State.Hover);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPressed(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIButtonColor.State.Pressed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDisabled(IntPtr L)
	{
		LuaScriptMgr.Push(L, UIButtonColor.State.Disabled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double that the int cast truncates, so 2.7 becomes 2; any integer
		// is then cast to the enum, even one no named member holds.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UIButtonColor.State o = (UIButtonColor.State)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	static LuaMethod[] enums = new LuaMethod[] 
	{
		new LuaMethod("Normal", GetNormal),
		new LuaMethod("Hover", GetHover),
		new LuaMethod("Pressed", GetPressed),
		new LuaMethod("Disabled", GetDisabled),
		new LuaMethod("IntToEnum", IntToEnum),
	};
}
