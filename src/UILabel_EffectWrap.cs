/*
 * Exposes the UILabel.Effect enum to Lua under the library name "UILabel.Effect". Register
 * installs the enums table, where each getter pushes one fixed enum value and IntToEnum turns a
 * Lua number into an Effect. Every callback returns 1, the number of results it leaves on the Lua
 * stack.
 */
using LuaInterface;
public class UILabel_EffectWrap
{
	static LuaMethod[] enums = new LuaMethod[]
	{
		new LuaMethod("None", get_None),
		new LuaMethod("Shadow", get_Shadow),
		new LuaMethod("Outline", get_Outline),
		new LuaMethod("Outline8", get_Outline8),
		new LuaMethod("IntToEnum", IntToEnum),
	};

	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UILabel.Effect", typeof(UILabel.Effect),enums);
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_None(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UILabel.Effect.None);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Shadow(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UILabel.Effect.Shadow);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Outline(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UILabel.Effect.Outline);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Outline8(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, UILabel.Effect.Outline8);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// The Lua number is read as a double and the cast truncates it toward zero, so 2.7 becomes
		// 2.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// The enum cast accepts any int, so 9 gives an Effect value with no named member.
		UILabel.Effect o = (UILabel.Effect)arg0;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
