/*
 * Exposes the static settings and a few query methods of SimpleFramework.AppConst to Lua scripts.
 * Register builds one library named SimpleFramework.AppConst from two arrays: callable methods,
 * and fields that each pair a getter with either a setter or null, where null leaves the field
 * read-only from Lua. Every getter pushes one AppConst static onto the Lua stack and returns 1.
 * Every setter reads stack slot 3, converts it to the member's type, stores it and returns 0.
 * Reads and writes go straight to AppConst's shared static state, so a value a script assigns is
 * what C# code reads next, and the reverse. Register has to run on a Lua state before scripts use
 * these names.
 */
using LuaInterface;
using SimpleFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only static callbacks and one cached Type, and keeps no state between calls. Each callback
/// acts on whatever lua_State pointer the Lua runtime passes in.
/// </summary>
public class SimpleFramework_AppConstWrap
{
	/// <summary>
	/// Register is the one entry point. It passes the library name, the AppConst type, both arrays
	/// and typeof(object) as the base type to LuaScriptMgr.RegisterLib.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// The string in each entry is the name scripts use, so renaming an entry changes the Lua
		// API without touching AppConst. New maps to _CreateSimpleFramework_AppConst rather than
		// directly to a constructor. In the field array, a null second callback makes assignment
		// unavailable. DebugMode, the Use flags, GameWidth, AppName and the other null-setter
		// fields can only be read. HasExternalResource, the User and Role values, the URLs, the
		// versions and the file names also accept writes.
		LuaScriptMgr.RegisterLib(L, "SimpleFramework.AppConst", typeof(AppConst), new LuaMethod[]
		{
			new LuaMethod("GetUserPlatformName", new LuaCSFunction(SimpleFramework_AppConstWrap.GetUserPlatformName)),
			new LuaMethod("GetUserPlatformValue", new LuaCSFunction(SimpleFramework_AppConstWrap.GetUserPlatformValue)),
			new LuaMethod("GetLanguageTypeName", new LuaCSFunction(SimpleFramework_AppConstWrap.GetLanguageTypeName)),
			new LuaMethod("GetLanguageTypeValue", new LuaCSFunction(SimpleFramework_AppConstWrap.GetLanguageTypeValue)),
			new LuaMethod("GetPlatformName", new LuaCSFunction(SimpleFramework_AppConstWrap.GetPlatformName)),
			new LuaMethod("New", new LuaCSFunction(SimpleFramework_AppConstWrap._CreateSimpleFramework_AppConst)),
			new LuaMethod("GetClassType", new LuaCSFunction(SimpleFramework_AppConstWrap.GetClassType))
		}, new LuaField[]
		{
			new LuaField("DebugMode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_DebugMode), null),
			new LuaField("DemoMode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_DemoMode), null),
			new LuaField("HasExternalResource", new LuaCSFunction(SimpleFramework_AppConstWrap.get_HasExternalResource), new LuaCSFunction(SimpleFramework_AppConstWrap.set_HasExternalResource)),
			new LuaField("IsBuildStorySoundPart", new LuaCSFunction(SimpleFramework_AppConstWrap.get_IsBuildStorySoundPart), new LuaCSFunction(SimpleFramework_AppConstWrap.set_IsBuildStorySoundPart)),
			new LuaField("Lang", new LuaCSFunction(SimpleFramework_AppConstWrap.get_Lang), new LuaCSFunction(SimpleFramework_AppConstWrap.set_Lang)),
			new LuaField("UserPlatform", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserPlatform), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserPlatform)),
			new LuaField("UserSourceId", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserSourceId), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserSourceId)),
			new LuaField("UserDeviceUniqueId", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserDeviceUniqueId), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserDeviceUniqueId)),
			new LuaField("UserDeviceName", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserDeviceName), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserDeviceName)),
			new LuaField("UserAccountId", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserAccountId), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserAccountId)),
			new LuaField("UserLoginTime", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserLoginTime), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserLoginTime)),
			new LuaField("UserLoginSign", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserLoginSign), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserLoginSign)),
			new LuaField("GameScale", new LuaCSFunction(SimpleFramework_AppConstWrap.get_GameScale), new LuaCSFunction(SimpleFramework_AppConstWrap.set_GameScale)),
			new LuaField("PaySwitch", new LuaCSFunction(SimpleFramework_AppConstWrap.get_PaySwitch), new LuaCSFunction(SimpleFramework_AppConstWrap.set_PaySwitch)),
			new LuaField("ShareSwitch", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ShareSwitch), new LuaCSFunction(SimpleFramework_AppConstWrap.set_ShareSwitch)),
			new LuaField("ExampleMode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ExampleMode), null),
			new LuaField("AutoWrapMode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_AutoWrapMode), null),
			new LuaField("UsePbc", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UsePbc), null),
			new LuaField("UseLpeg", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UseLpeg), null),
			new LuaField("UsePbLua", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UsePbLua), null),
			new LuaField("UseCJson", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UseCJson), null),
			new LuaField("UseSproto", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UseSproto), null),
			new LuaField("LuaEncode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_LuaEncode), null),
			new LuaField("TimerInterval", new LuaCSFunction(SimpleFramework_AppConstWrap.get_TimerInterval), null),
			new LuaField("GameFrameRate", new LuaCSFunction(SimpleFramework_AppConstWrap.get_GameFrameRate), null),
			new LuaField("GameWidth", new LuaCSFunction(SimpleFramework_AppConstWrap.get_GameWidth), null),
			new LuaField("GameHeight", new LuaCSFunction(SimpleFramework_AppConstWrap.get_GameHeight), null),
			new LuaField("AppName", new LuaCSFunction(SimpleFramework_AppConstWrap.get_AppName), null),
			new LuaField("AppPrefix", new LuaCSFunction(SimpleFramework_AppConstWrap.get_AppPrefix), null),
			new LuaField("ExtName", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ExtName), null),
			new LuaField("SoundBgSwitch", new LuaCSFunction(SimpleFramework_AppConstWrap.get_SoundBgSwitch), null),
			new LuaField("SoundEffectSwitch", new LuaCSFunction(SimpleFramework_AppConstWrap.get_SoundEffectSwitch), null),
			new LuaField("GameProductName", new LuaCSFunction(SimpleFramework_AppConstWrap.get_GameProductName), new LuaCSFunction(SimpleFramework_AppConstWrap.set_GameProductName)),
			new LuaField("ApkCode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ApkCode), new LuaCSFunction(SimpleFramework_AppConstWrap.set_ApkCode)),
			new LuaField("AppVersion", new LuaCSFunction(SimpleFramework_AppConstWrap.get_AppVersion), new LuaCSFunction(SimpleFramework_AppConstWrap.set_AppVersion)),
			new LuaField("ResVersion", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ResVersion), new LuaCSFunction(SimpleFramework_AppConstWrap.set_ResVersion)),
			new LuaField("StorySoundVersionCode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_StorySoundVersionCode), new LuaCSFunction(SimpleFramework_AppConstWrap.set_StorySoundVersionCode)),
			new LuaField("ExternalResouceVersionCode", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ExternalResouceVersionCode), new LuaCSFunction(SimpleFramework_AppConstWrap.set_ExternalResouceVersionCode)),
			new LuaField("WebUrl", new LuaCSFunction(SimpleFramework_AppConstWrap.get_WebUrl), new LuaCSFunction(SimpleFramework_AppConstWrap.set_WebUrl)),
			new LuaField("ResUrl", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ResUrl), new LuaCSFunction(SimpleFramework_AppConstWrap.set_ResUrl)),
			new LuaField("PackageUrl", new LuaCSFunction(SimpleFramework_AppConstWrap.get_PackageUrl), new LuaCSFunction(SimpleFramework_AppConstWrap.set_PackageUrl)),
			new LuaField("UserId", new LuaCSFunction(SimpleFramework_AppConstWrap.get_UserId), new LuaCSFunction(SimpleFramework_AppConstWrap.set_UserId)),
			new LuaField("RoleName", new LuaCSFunction(SimpleFramework_AppConstWrap.get_RoleName), new LuaCSFunction(SimpleFramework_AppConstWrap.set_RoleName)),
			new LuaField("ServerId", new LuaCSFunction(SimpleFramework_AppConstWrap.get_ServerId), new LuaCSFunction(SimpleFramework_AppConstWrap.set_ServerId)),
			new LuaField("SocketPort", new LuaCSFunction(SimpleFramework_AppConstWrap.get_SocketPort), new LuaCSFunction(SimpleFramework_AppConstWrap.set_SocketPort)),
			new LuaField("SocketAddress", new LuaCSFunction(SimpleFramework_AppConstWrap.get_SocketAddress), new LuaCSFunction(SimpleFramework_AppConstWrap.set_SocketAddress)),
			new LuaField("RoleLevel", new LuaCSFunction(SimpleFramework_AppConstWrap.get_RoleLevel), new LuaCSFunction(SimpleFramework_AppConstWrap.set_RoleLevel)),
			new LuaField("RoleVipLevel", new LuaCSFunction(SimpleFramework_AppConstWrap.get_RoleVipLevel), new LuaCSFunction(SimpleFramework_AppConstWrap.set_RoleVipLevel)),
			new LuaField("RoleLeagueName", new LuaCSFunction(SimpleFramework_AppConstWrap.get_RoleLeagueName), new LuaCSFunction(SimpleFramework_AppConstWrap.set_RoleLeagueName)),
			new LuaField("RoleCreateTime", new LuaCSFunction(SimpleFramework_AppConstWrap.get_RoleCreateTime), new LuaCSFunction(SimpleFramework_AppConstWrap.set_RoleCreateTime)),
			new LuaField("AllResFolder", new LuaCSFunction(SimpleFramework_AppConstWrap.get_AllResFolder), new LuaCSFunction(SimpleFramework_AppConstWrap.set_AllResFolder)),
			new LuaField("sourceVersion", new LuaCSFunction(SimpleFramework_AppConstWrap.get_sourceVersion), new LuaCSFunction(SimpleFramework_AppConstWrap.set_sourceVersion)),
			new LuaField("storySoundVersion", new LuaCSFunction(SimpleFramework_AppConstWrap.get_storySoundVersion), new LuaCSFunction(SimpleFramework_AppConstWrap.set_storySoundVersion)),
			new LuaField("heroImgVersion", new LuaCSFunction(SimpleFramework_AppConstWrap.get_heroImgVersion), new LuaCSFunction(SimpleFramework_AppConstWrap.set_heroImgVersion)),
			new LuaField("buildsZipFile", new LuaCSFunction(SimpleFramework_AppConstWrap.get_buildsZipFile), new LuaCSFunction(SimpleFramework_AppConstWrap.set_buildsZipFile)),
			new LuaField("storySoundDir", new LuaCSFunction(SimpleFramework_AppConstWrap.get_storySoundDir), new LuaCSFunction(SimpleFramework_AppConstWrap.set_storySoundDir)),
			new LuaField("partSoundZipFile", new LuaCSFunction(SimpleFramework_AppConstWrap.get_partSoundZipFile), new LuaCSFunction(SimpleFramework_AppConstWrap.set_partSoundZipFile)),
			new LuaField("downloadTempFile", new LuaCSFunction(SimpleFramework_AppConstWrap.get_downloadTempFile), new LuaCSFunction(SimpleFramework_AppConstWrap.set_downloadTempFile)),
			new LuaField("resAllZipFile", new LuaCSFunction(SimpleFramework_AppConstWrap.get_resAllZipFile), new LuaCSFunction(SimpleFramework_AppConstWrap.set_resAllZipFile)),
			new LuaField("LuaBasePath", new LuaCSFunction(SimpleFramework_AppConstWrap.get_LuaBasePath), null),
			new LuaField("LuaWrapPath", new LuaCSFunction(SimpleFramework_AppConstWrap.get_LuaWrapPath), null)
		}, typeof(object));
	}

	/// <summary>
	/// MonoPInvokeCallback marks each callback as reachable from native Lua code through a
	/// LuaCSFunction delegate, which ahead-of-time compiled builds need. Every callback here is
	/// static and takes only the lua_State pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSimpleFramework_AppConst(IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which on entry is the number of
		// arguments the script passed.
		int count = LuaDLL.lua_gettop(L);
		// Only an argument-free call builds an instance. AppConst.New() succeeds, while
		// AppConst.New(1) takes the error branch.
		if (count == 0)
		{
			// Nothing registered above reads or writes this instance, because every field and
			// method in the arrays uses AppConst statics.
			AppConst o = new AppConst();
			// PushObject places the new instance on the stack as a .NET object, and returning 1
			// tells Lua that one result is there.
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error and does not return normally, so the return below
			// is only a formal value for the compiler.
			LuaDLL.luaL_error(L, "invalid arguments to method: SimpleFramework.AppConst.New");
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached classType so scripts can get typeof(AppConst). It ignores any
		// arguments and always returns one value.
		LuaScriptMgr.Push(L, SimpleFramework_AppConstWrap.classType);
		return 1;
	}

	/// <summary>
	/// The following mode and feature flags are AppConst constants, fixed when the game is built.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DebugMode(IntPtr L)
	{
		// Getters never inspect the stack, so extra arguments are ignored. Each pushes exactly one
		// value and returns 1, which is the Lua result count.
		LuaScriptMgr.Push(L, AppConst.DebugMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DemoMode(IntPtr L)
	{
		// DemoMode, like DebugMode, has a null setter in Register, so a script's assignment never
		// reaches AppConst through this wrapper.
		LuaScriptMgr.Push(L, AppConst.DemoMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HasExternalResource(IntPtr L)
	{
		// HasExternalResource is one of the flags scripts may change. set_HasExternalResource
		// writes the same static this getter reads, so a script that assigns true reads true back.
		LuaScriptMgr.Push(L, AppConst.HasExternalResource);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsBuildStorySoundPart(IntPtr L)
	{
		// Paired with set_IsBuildStorySoundPart, which converts the assigned value with GetBoolean
		// before storing it.
		LuaScriptMgr.Push(L, AppConst.IsBuildStorySoundPart);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Lang(IntPtr L)
	{
		// Lang is pushed as its LanguageType value. Scripts that need the number or the text call
		// GetLanguageTypeValue or GetLanguageTypeName instead.
		LuaScriptMgr.Push(L, AppConst.Lang);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserPlatform(IntPtr L)
	{
		// UserPlatform is pushed the same way as Lang, as a UserPlatformType value.
		// GetUserPlatformValue and GetUserPlatformName give its int and string forms.
		LuaScriptMgr.Push(L, AppConst.UserPlatform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserSourceId(IntPtr L)
	{
		// UserSourceId is an int on the C# side, and set_UserSourceId truncates whatever number a
		// script assigns before storing it.
		LuaScriptMgr.Push(L, AppConst.UserSourceId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserDeviceUniqueId(IntPtr L)
	{
		// UserDeviceUniqueId, UserDeviceName and UserAccountId are strings in both directions;
		// their setters read slot 3 with GetString.
		LuaScriptMgr.Push(L, AppConst.UserDeviceUniqueId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserDeviceName(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.UserDeviceName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserAccountId(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.UserAccountId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserLoginTime(IntPtr L)
	{
		// UserLoginTime is kept as a string, not a number, and nothing in this wrapper parses or
		// formats it.
		LuaScriptMgr.Push(L, AppConst.UserLoginTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserLoginSign(IntPtr L)
	{
		// UserLoginSign passes through unchanged in both directions; this wrapper neither checks
		// nor builds it.
		LuaScriptMgr.Push(L, AppConst.UserLoginSign);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameScale(IntPtr L)
	{
		// GameScale is a float in AppConst. set_GameScale narrows the script's number to float
		// before storing it, so the value read back can differ in the last digits from the one
		// assigned.
		LuaScriptMgr.Push(L, AppConst.GameScale);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PaySwitch(IntPtr L)
	{
		// PaySwitch and ShareSwitch are strings in both directions, not booleans. SoundBgSwitch
		// and SoundEffectSwitch, by contrast, have no setter at all.
		LuaScriptMgr.Push(L, AppConst.PaySwitch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ShareSwitch(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.ShareSwitch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ExampleMode(IntPtr L)
	{
		// ExampleMode and AutoWrapMode are read-only to scripts, as are the Use flags and
		// LuaEncode that follow.
		LuaScriptMgr.Push(L, AppConst.ExampleMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AutoWrapMode(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.AutoWrapMode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UsePbc(IntPtr L)
	{
		// UsePbc, UseLpeg, UsePbLua, UseCJson and UseSproto let scripts branch on the same statics
		// the C# side reads. Their null setters keep a script from changing them through this
		// table.
		LuaScriptMgr.Push(L, AppConst.UsePbc);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseLpeg(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.UseLpeg);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UsePbLua(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.UsePbLua);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseCJson(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.UseCJson);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseSproto(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.UseSproto);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LuaEncode(IntPtr L)
	{
		// LuaEncode has a null setter too, so scripts can test it but not assign it.
		LuaScriptMgr.Push(L, AppConst.LuaEncode);
		return 1;
	}

	/// <summary>
	/// TimerInterval and GameFrameRate are constants, 1 and 30. Scripts cannot override them
	/// because they have no setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TimerInterval(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.TimerInterval);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameFrameRate(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.GameFrameRate);
		return 1;
	}

	/// <summary>
	/// Scripts see the 1136 by 640 design size that the layout code uses.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameWidth(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.GameWidth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameHeight(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.GameHeight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AppName(IntPtr L)
	{
		// AppName, AppPrefix and ExtName are read-only here. Any name a script builds from them
		// follows the same statics that C# code reads.
		LuaScriptMgr.Push(L, AppConst.AppName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AppPrefix(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.AppPrefix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ExtName(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.ExtName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SoundBgSwitch(IntPtr L)
	{
		// SoundBgSwitch is registered with a null setter, so the value comes from AppConst alone
		// and cannot be toggled through this table.
		LuaScriptMgr.Push(L, AppConst.SoundBgSwitch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SoundEffectSwitch(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.SoundEffectSwitch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GameProductName(IntPtr L)
	{
		// From GameProductName on, the version, URL, user, role and file fields all have setters.
		// A value read here may therefore have been assigned by a script rather than by C# code.
		LuaScriptMgr.Push(L, AppConst.GameProductName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ApkCode(IntPtr L)
	{
		// ApkCode, AppVersion and ResVersion are strings; any version comparison is left to the
		// caller.
		LuaScriptMgr.Push(L, AppConst.ApkCode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AppVersion(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.AppVersion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResVersion(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.ResVersion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StorySoundVersionCode(IntPtr L)
	{
		// StorySoundVersionCode and ExternalResouceVersionCode are strings, like the other version
		// fields, and are stored exactly as given.
		LuaScriptMgr.Push(L, AppConst.StorySoundVersionCode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ExternalResouceVersionCode(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.ExternalResouceVersionCode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_WebUrl(IntPtr L)
	{
		// WebUrl, ResUrl and PackageUrl are plain strings. A script that reassigns one changes the
		// value that every later C# reader of AppConst sees.
		LuaScriptMgr.Push(L, AppConst.WebUrl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResUrl(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.ResUrl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PackageUrl(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.PackageUrl);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserId(IntPtr L)
	{
		// UserId is a long in AppConst. set_UserId drops any fraction toward zero before storing
		// the value.
		LuaScriptMgr.Push(L, AppConst.UserId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RoleName(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.RoleName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ServerId(IntPtr L)
	{
		// ServerId and SocketPort are ints and SocketAddress is a string. Assigning them from a
		// script only updates AppConst; the setters open no connection.
		LuaScriptMgr.Push(L, AppConst.ServerId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SocketPort(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.SocketPort);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SocketAddress(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.SocketAddress);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RoleLevel(IntPtr L)
	{
		// RoleLevel and RoleVipLevel are strings here, unlike ServerId, so the level a script
		// reads back is Lua text, not a number.
		LuaScriptMgr.Push(L, AppConst.RoleLevel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RoleVipLevel(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.RoleVipLevel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RoleLeagueName(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.RoleLeagueName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RoleCreateTime(IntPtr L)
	{
		// RoleCreateTime is a string in both directions, like UserLoginTime.
		LuaScriptMgr.Push(L, AppConst.RoleCreateTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AllResFolder(IntPtr L)
	{
		// This is the only getter that uses PushObject. It matches the only field setter that
		// reads a List<string> through GetNetObject.
		LuaScriptMgr.PushObject(L, AppConst.AllResFolder);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sourceVersion(IntPtr L)
	{
		// sourceVersion, storySoundVersion and heroImgVersion use lower-case Lua names that match
		// the AppConst members, and they are strings like ResVersion.
		LuaScriptMgr.Push(L, AppConst.sourceVersion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_storySoundVersion(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.storySoundVersion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_heroImgVersion(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.heroImgVersion);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_buildsZipFile(IntPtr L)
	{
		// The names from buildsZipFile to resAllZipFile are strings passed through unchanged; this
		// wrapper does no path joining or checking.
		LuaScriptMgr.Push(L, AppConst.buildsZipFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_storySoundDir(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.storySoundDir);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_partSoundZipFile(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.partSoundZipFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_downloadTempFile(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.downloadTempFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resAllZipFile(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.resAllZipFile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LuaBasePath(IntPtr L)
	{
		// LuaBasePath and LuaWrapPath close the field list. Like the other null-setter fields,
		// scripts can only read them.
		LuaScriptMgr.Push(L, AppConst.LuaBasePath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LuaWrapPath(IntPtr L)
	{
		LuaScriptMgr.Push(L, AppConst.LuaWrapPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_HasExternalResource(IntPtr L)
	{
		// Setters take the new value from stack index 3, the slot every setter here reads. They
		// convert it to the member's type and return 0 because they push no result.
		AppConst.HasExternalResource = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsBuildStorySoundPart(IntPtr L)
	{
		// Same shape as set_HasExternalResource; only the target static differs.
		AppConst.IsBuildStorySoundPart = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Lang(IntPtr L)
	{
		// GetNetObject is asked for a LanguageType and the result is unboxed. If the call yields
		// null, the unboxing cast throws NullReferenceException instead of storing a value.
		AppConst.Lang = (LanguageType)LuaScriptMgr.GetNetObject(L, 3, typeof(LanguageType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserPlatform(IntPtr L)
	{
		// Same unboxing as set_Lang but for UserPlatformType, so a null result throws
		// NullReferenceException here as well.
		AppConst.UserPlatform = (UserPlatformType)LuaScriptMgr.GetNetObject(L, 3, typeof(UserPlatformType));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserSourceId(IntPtr L)
	{
		// The cast to int drops any fraction toward zero: 7.9 stores 7 and -7.9 stores -7.
		AppConst.UserSourceId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserDeviceUniqueId(IntPtr L)
	{
		// String setters store GetString's result directly, with no trimming or length check.
		AppConst.UserDeviceUniqueId = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserDeviceName(IntPtr L)
	{
		AppConst.UserDeviceName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserAccountId(IntPtr L)
	{
		AppConst.UserAccountId = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserLoginTime(IntPtr L)
	{
		AppConst.UserLoginTime = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserLoginSign(IntPtr L)
	{
		AppConst.UserLoginSign = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_GameScale(IntPtr L)
	{
		// The cast narrows to float. For example, 0.1 is stored as the nearest float, about
		// 0.100000001, and that is what get_GameScale pushes back.
		AppConst.GameScale = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_PaySwitch(IntPtr L)
	{
		// The stored value is whatever GetString returns for slot 3, so this flag is text on the
		// C# side.
		AppConst.PaySwitch = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ShareSwitch(IntPtr L)
	{
		AppConst.ShareSwitch = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_GameProductName(IntPtr L)
	{
		AppConst.GameProductName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ApkCode(IntPtr L)
	{
		AppConst.ApkCode = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AppVersion(IntPtr L)
	{
		AppConst.AppVersion = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResVersion(IntPtr L)
	{
		AppConst.ResVersion = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_StorySoundVersionCode(IntPtr L)
	{
		AppConst.StorySoundVersionCode = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ExternalResouceVersionCode(IntPtr L)
	{
		AppConst.ExternalResouceVersionCode = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_WebUrl(IntPtr L)
	{
		AppConst.WebUrl = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResUrl(IntPtr L)
	{
		AppConst.ResUrl = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_PackageUrl(IntPtr L)
	{
		AppConst.PackageUrl = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserId(IntPtr L)
	{
		// The cast to long truncates like the int setters, so 123.9 stores 123.
		AppConst.UserId = (long)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RoleName(IntPtr L)
	{
		AppConst.RoleName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ServerId(IntPtr L)
	{
		// Same int truncation as set_UserSourceId, and no range check runs here.
		AppConst.ServerId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SocketPort(IntPtr L)
	{
		// The port is truncated to int and stored as given. Nothing in this setter checks it
		// against a port range.
		AppConst.SocketPort = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_SocketAddress(IntPtr L)
	{
		AppConst.SocketAddress = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RoleLevel(IntPtr L)
	{
		// RoleLevel is read with GetString, so it is stored as text like the other role fields.
		AppConst.RoleLevel = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RoleVipLevel(IntPtr L)
	{
		AppConst.RoleVipLevel = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RoleLeagueName(IntPtr L)
	{
		AppConst.RoleLeagueName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RoleCreateTime(IntPtr L)
	{
		AppConst.RoleCreateTime = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AllResFolder(IntPtr L)
	{
		// The result is cast to List<string>. A null result passes the reference cast and is
		// stored as null.
		AppConst.AllResFolder = (List<string>)LuaScriptMgr.GetNetObject(L, 3, typeof(List<string>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sourceVersion(IntPtr L)
	{
		// Version fields set from scripts store the string as given, with no format check or
		// comparison against the current value.
		AppConst.sourceVersion = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_storySoundVersion(IntPtr L)
	{
		AppConst.storySoundVersion = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_heroImgVersion(IntPtr L)
	{
		AppConst.heroImgVersion = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_buildsZipFile(IntPtr L)
	{
		AppConst.buildsZipFile = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_storySoundDir(IntPtr L)
	{
		AppConst.storySoundDir = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_partSoundZipFile(IntPtr L)
	{
		AppConst.partSoundZipFile = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_downloadTempFile(IntPtr L)
	{
		AppConst.downloadTempFile = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resAllZipFile(IntPtr L)
	{
		// This is the last setter. Like every file and folder setter above, it stores the string
		// from slot 3 without validation.
		AppConst.resAllZipFile = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUserPlatformName(IntPtr L)
	{
		// CheckArgsCount is given 0, so these wrappers expect a plain call such as
		// AppConst.GetUserPlatformName(). A colon call passes the table as one argument and does
		// not match that count.
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The result comes from AppConst and is pushed unchanged as one value, hence the return of
		// 1.
		string userPlatformName = AppConst.GetUserPlatformName();
		LuaScriptMgr.Push(L, userPlatformName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUserPlatformValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// GetUserPlatformValue returns an int, which is pushed as a Lua number. That number is
		// easier to compare than the UserPlatformType object the UserPlatform field pushes.
		int userPlatformValue = AppConst.GetUserPlatformValue();
		LuaScriptMgr.Push(L, userPlatformValue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLanguageTypeName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Gives the text form of the current language, alongside the enum pushed by the Lang
		// field.
		string languageTypeName = AppConst.GetLanguageTypeName();
		LuaScriptMgr.Push(L, languageTypeName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLanguageTypeValue(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Gives the language as an int, pushed as a Lua number, for scripts that compare languages
		// numerically.
		int languageTypeValue = AppConst.GetLanguageTypeValue();
		LuaScriptMgr.Push(L, languageTypeValue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPlatformName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// GetPlatformName is a separate AppConst method from GetUserPlatformName, and this wrapper
		// does not relate the two.
		string platformName = AppConst.GetPlatformName();
		LuaScriptMgr.Push(L, platformName);
		return 1;
	}

	/// <summary>
	/// Set once to typeof(AppConst) and pushed by GetClassType. As a static field initialiser, it
	/// has run before any callback reads it.
	/// </summary>
	private static Type classType = typeof(AppConst);
}
