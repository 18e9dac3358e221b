/*
 * Exposes the Unity component SimpleFramework.Manager.PlatformSDKManager to Lua scripts through
 * LuaInterface. Register builds a table that pairs Lua names with static wrapper functions and
 * passes it to LuaScriptMgr.RegisterLib, which publishes them under the dotted library name. Each
 * wrapper follows the same steps: check the argument count, read the target instance from stack
 * slot 1, convert the remaining slots to C# values in order, call the matching instance method,
 * and return how many results it pushed back to Lua. Register must run on a Lua state before any
 * script calls these names; the only state kept here is the cached classType.
 */
using System;
using LuaInterface;

/// <summary>
/// Static holder for the binding; it keeps no per-instance state, so every wrapper works only on
/// the object Lua passes in slot 1.
/// </summary>
public class SimpleFramework_Manager_PlatformSDKManagerWrap
{
	/// <summary>
	/// Installs the library into the Lua state L; calling it again on the same state registers the
	/// same names again.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each Lua name matches the C# method it forwards to, so a script calls obj:Method(...)
		// with colon syntax and self lands in slot 1. "New" is routed to a function that only
		// raises an error, "GetClassType" returns the reflected type, and "__eq" is installed as
		// the equality metamethod.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("InitCallBack", InitCallBack),
			new LuaMethod("WeixinLogin", WeixinLogin),
			new LuaMethod("QQLogin", QQLogin),
			new LuaMethod("FaceBookLogin", FaceBookLogin),
			new LuaMethod("SdkSucAuthCallBack", SdkSucAuthCallBack),
			new LuaMethod("SdkCancelAuthCallBack", SdkCancelAuthCallBack),
			new LuaMethod("SdkFailAuthCallBack", SdkFailAuthCallBack),
			new LuaMethod("StartLogin", StartLogin),
			new LuaMethod("PlatformLoginCallBack", PlatformLoginCallBack),
			new LuaMethod("InitPay", InitPay),
			new LuaMethod("StartApplePay", StartApplePay),
			new LuaMethod("AppleValidateCallBack", AppleValidateCallBack),
			new LuaMethod("ApplePurchaseCallBack", ApplePurchaseCallBack),
			new LuaMethod("AppleServerPayFinish", AppleServerPayFinish),
			new LuaMethod("StartGooglePlayPay", StartGooglePlayPay),
			new LuaMethod("GooglePurchaseCallBack", GooglePurchaseCallBack),
			new LuaMethod("GooglePlayServerPayFinish", GooglePlayServerPayFinish),
			new LuaMethod("AppPayOver", AppPayOver),
			new LuaMethod("OpenJoinQQGroup", OpenJoinQQGroup),
			new LuaMethod("ExitGame", ExitGame),
			new LuaMethod("CreateNewRole", CreateNewRole),
			new LuaMethod("IntoGame", IntoGame),
			new LuaMethod("LevelUp", LevelUp),
			new LuaMethod("ChangeAccountCallBack", ChangeAccountCallBack),
			new LuaMethod("StartLogout", StartLogout),
			new LuaMethod("LogoutCallBack", LogoutCallBack),
			new LuaMethod("QuickSDKLogin", QuickSDKLogin),
			new LuaMethod("QuickSDKPay", QuickSDKPay),
			new LuaMethod("onInitSuccess", onInitSuccess),
			new LuaMethod("onInitFailed", onInitFailed),
			new LuaMethod("onLoginSuccess", onLoginSuccess),
			new LuaMethod("onLoginFailed", onLoginFailed),
			new LuaMethod("onSwitchAccountSuccess", onSwitchAccountSuccess),
			new LuaMethod("onLogoutSuccess", onLogoutSuccess),
			new LuaMethod("onPaySuccess", onPaySuccess),
			new LuaMethod("onPayCancel", onPayCancel),
			new LuaMethod("onPayFailed", onPayFailed),
			new LuaMethod("onExitSuccess", onExitSuccess),
			new LuaMethod("New", _CreateSimpleFramework_Manager_PlatformSDKManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Left empty, so no fields or properties of the manager are readable or writable from Lua;
		// scripts reach it only through the methods in regs.
		LuaField[] fields = new LuaField[]
		{
		};

		// The final argument records quicksdk.QuickSDKListener as the base type for this library,
		// alongside the manager's own type, the method table and the empty field table.
		LuaScriptMgr.RegisterLib(L, "SimpleFramework.Manager.PlatformSDKManager", typeof(SimpleFramework.Manager.PlatformSDKManager), regs, fields, typeof(quicksdk.QuickSDKListener));
	}

	/// <summary>
	/// The attribute lets Mono ahead-of-time builds marshal this static method as a native Lua C
	/// function; every entry point below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSimpleFramework_Manager_PlatformSDKManager(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so a script calling
		// PlatformSDKManager.New() gets an error instead of an instance. Lua code must obtain the
		// component from an existing game object.
		LuaDLL.luaL_error(L, "SimpleFramework.Manager.PlatformSDKManager class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Cached once so GetClassType pushes the same Type object on each call without looking it up
	/// again.
	/// </summary>
	static Type classType = typeof(SimpleFramework.Manager.PlatformSDKManager);


	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the Type as a userdata and returns 1, the count of values left on the Lua stack
		// as results.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// The count includes self, so 1 means the script passed no extra arguments; a mismatch
		// makes CheckArgsCount raise a Lua error before the manager is touched.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Slot 1 must hold a live PlatformSDKManager userdata; the type name string is passed so a
		// wrong or missing self can be reported by name. Returning 0 afterwards tells Lua the call
		// produced no results.
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitCallBack(IntPtr L)
	{
		// Two slots: self plus one string, which is forwarded unchanged to InitCallBack.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.InitCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WeixinLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Same shape as Init: no arguments besides self, and the call's outcome is not returned to
		// Lua.
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.WeixinLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QQLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.QQLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FaceBookLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.FaceBookLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SdkSucAuthCallBack(IntPtr L)
	{
		// Three slots: self, a ShareSDK platform value, and a string passed as the second
		// argument.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// GetNetObject fetches the boxed .NET value stored in the userdata and the cast unboxes it
		// to the PlatformType enum, so slot 2 must hold that enum as pushed from C#, not a plain
		// Lua number.
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.SdkSucAuthCallBack(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SdkCancelAuthCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// Same enum conversion as SdkSucAuthCallBack, but the cancel path carries no string, so
		// only two slots are expected.
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		obj.SdkCancelAuthCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SdkFailAuthCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// Identical in shape to SdkCancelAuthCallBack; only the target method differs.
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		obj.SdkFailAuthCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.StartLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlatformLoginCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// The string in slot 2 is forwarded as is; whatever content it carries is interpreted by
		// PlatformLoginCallBack, not here.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PlatformLoginCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitPay(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// InitPay takes one string after self; a non-string in slot 2 is handled by GetLuaString's
		// own checks.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.InitPay(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartApplePay(IntPtr L)
	{
		// Three slots: self and two strings, read in slot order, so the script's first argument
		// becomes arg0 and the second arg1.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.StartApplePay(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AppleValidateCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// The three Apple callbacks below share this shape: self plus one string passed straight
		// through.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AppleValidateCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ApplePurchaseCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.ApplePurchaseCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AppleServerPayFinish(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// Lua can call this directly, so the string in slot 2 reaches AppleServerPayFinish
		// unchanged.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AppleServerPayFinish(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartGooglePlayPay(IntPtr L)
	{
		// Mirrors StartApplePay: self plus two strings, forwarded in the same order to
		// StartGooglePlayPay.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.StartGooglePlayPay(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GooglePurchaseCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// Like the Apple callbacks, one string argument after self is forwarded with no
		// conversion.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.GooglePurchaseCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GooglePlayServerPayFinish(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.GooglePlayServerPayFinish(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AppPayOver(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// AppPayOver receives one string; the wrapper returns 0, so no result from it comes back
		// to Lua.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.AppPayOver(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OpenJoinQQGroup(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// The single string argument is forwarded to OpenJoinQQGroup as given.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.OpenJoinQQGroup(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ExitGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// ExitGame, CreateNewRole and IntoGame each take only self, so scripts call them with no
		// arguments.
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.ExitGame();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateNewRole(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.CreateNewRole();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntoGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.IntoGame();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LevelUp(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// Lua numbers arrive as doubles and the cast truncates toward zero, so a script passing
		// 12.7 makes LevelUp receive 12 and -3.9 gives -3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.LevelUp(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeAccountCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// ChangeAccountCallBack and LogoutCallBack each take one string after self; StartLogout
		// takes none.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.ChangeAccountCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartLogout(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.StartLogout();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LogoutCallBack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.LogoutCallBack(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QuickSDKLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.QuickSDKLogin();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QuickSDKPay(IntPtr L)
	{
		// Seven slots: self followed by six values, converted in this order: two strings, a number
		// kept as a double, a number truncated to int, then two more strings.
		LuaScriptMgr.CheckArgsCount(L, 7);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// Slot 4 keeps its full double value, so a fractional figure such as 6.5 reaches
		// QuickSDKPay unchanged.
		double arg2 = LuaScriptMgr.GetNumber(L, 4);
		// Slot 5 is truncated like LevelUp's argument: 3.0 and 3.8 both become 3.
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		obj.QuickSDKPay(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onInitSuccess(IntPtr L)
	{
		// The on* entries forward to the manager's listener handlers, so Lua can call them
		// directly; this one takes only self.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.onInitSuccess();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onInitFailed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// The failure handlers expect a quicksdk.ErrorMsg object in slot 2, fetched with
		// GetNetObject and cast; a value of another type fails at the cast.
		quicksdk.ErrorMsg arg0 = (quicksdk.ErrorMsg)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.ErrorMsg));
		obj.onInitFailed(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onLoginSuccess(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// onLoginSuccess and onSwitchAccountSuccess both take a quicksdk.UserInfo object in slot
		// 2.
		quicksdk.UserInfo arg0 = (quicksdk.UserInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.UserInfo));
		obj.onLoginSuccess(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onLoginFailed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		quicksdk.ErrorMsg arg0 = (quicksdk.ErrorMsg)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.ErrorMsg));
		obj.onLoginFailed(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onSwitchAccountSuccess(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		quicksdk.UserInfo arg0 = (quicksdk.UserInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.UserInfo));
		obj.onSwitchAccountSuccess(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onLogoutSuccess(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.onLogoutSuccess();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onPaySuccess(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		// The three payment handlers share this shape: self plus a quicksdk.PayResult object,
		// passed straight to onPaySuccess, onPayCancel or onPayFailed.
		quicksdk.PayResult arg0 = (quicksdk.PayResult)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.PayResult));
		obj.onPaySuccess(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onPayCancel(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		quicksdk.PayResult arg0 = (quicksdk.PayResult)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.PayResult));
		obj.onPayCancel(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onPayFailed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		quicksdk.PayResult arg0 = (quicksdk.PayResult)LuaScriptMgr.GetNetObject(L, 2, typeof(quicksdk.PayResult));
		obj.onPayFailed(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onExitSuccess(IntPtr L)
	{
		// Takes only self, like onInitSuccess and onLogoutSuccess.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.PlatformSDKManager obj = (SimpleFramework.Manager.PlatformSDKManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.PlatformSDKManager");
		obj.onExitSuccess();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Runs as the __eq metamethod, so Lua passes both operands of == in slots 1 and 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as-cast yields null when a slot does not hold a UnityEngine.Object, so comparing two
		// non-Unity values gives null == null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object's overloaded == is used here, so a destroyed component compares equal
		// to null, and two references to the same live component compare equal.
		bool o = obj1 == obj2;
		// Pushes the boolean and returns 1 so Lua receives it as the result of the == expression.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
