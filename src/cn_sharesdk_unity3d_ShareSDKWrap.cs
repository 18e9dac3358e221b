/*
 * Exposes the ShareSDK component to Lua scripts: the regs table pairs Lua method names with static
 * callbacks, the fields table pairs property names with getter/setter callbacks, and Register
 * passes both to LuaScriptMgr.RegisterLib with View as the base type. Each callback reads its
 * arguments from the Lua stack by position, with slot 1 holding the ShareSDK instance. It converts
 * them to .NET types, calls the matching instance member, pushes any result and returns how many
 * values it pushed. The handler setters turn a Lua function into an EventHandler delegate that
 * calls back into Lua with four arguments each time it fires.
 */
using System;
using System.Collections;
using LuaInterface;
using UnityEngine;
using cn.sharesdk.unity3d;

/// <summary>
/// Static callbacks only; it holds no per-instance state, so every call finds its target object on
/// the Lua stack rather than in a field.
/// </summary>
public class cn_sharesdk_unity3d_ShareSDKWrap
{
	/// <summary>
	/// Lua-visible method table. "New" maps to a callback that only raises an error, and "__eq" is
	/// the Lua equality metamethod, so Lua's == on two wrapped objects runs Lua_Eq.
	/// </summary>
	static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("OnError", OnError),
		new LuaMethod("OnComplete", OnComplete),
		new LuaMethod("OnCancel", OnCancel),
		new LuaMethod("InitSDK", InitSDK),
		new LuaMethod("SetPlatformConfig", SetPlatformConfig),
		new LuaMethod("Authorize", Authorize),
		new LuaMethod("CancelAuthorize", CancelAuthorize),
		new LuaMethod("IsAuthorized", IsAuthorized),
		new LuaMethod("IsClientValid", IsClientValid),
		new LuaMethod("GetUserInfo", GetUserInfo),
		new LuaMethod("ShareContent", ShareContent),
		new LuaMethod("ShowPlatformList", ShowPlatformList),
		new LuaMethod("ShowShareContentEditor", ShowShareContentEditor),
		new LuaMethod("GetFriendList", GetFriendList),
		new LuaMethod("AddFriend", AddFriend),
		new LuaMethod("GetAuthInfo", GetAuthInfo),
		new LuaMethod("DisableSSO", DisableSSO),
		new LuaMethod("StartShare", StartShare),
		new LuaMethod("PlatformTypeAuthLogin", PlatformTypeAuthLogin),
		new LuaMethod("New", _Createcn_sharesdk_unity3d_ShareSDK),
		new LuaMethod("GetClassType", GetClassType),
		new LuaMethod("__eq", Lua_Eq),
	};

	/// <summary>
	/// Property table: each entry names a member and its getter and setter. Getters push one value
	/// and return 1; setters read the new value and return 0.
	/// </summary>
	static LuaField[] fields = new LuaField[]
	{
		new LuaField("appKey", get_appKey, set_appKey),
		new LuaField("appSecret", get_appSecret, set_appSecret),
		new LuaField("shareSDKUtils", get_shareSDKUtils, set_shareSDKUtils),
		new LuaField("authHandler", get_authHandler, set_authHandler),
		new LuaField("shareHandler", get_shareHandler, set_shareHandler),
		new LuaField("showUserHandler", get_showUserHandler, set_showUserHandler),
		new LuaField("getFriendsHandler", get_getFriendsHandler, set_getFriendsHandler),
		new LuaField("followFriendHandler", get_followFriendHandler, set_followFriendHandler),
	};

	public static void Register(IntPtr L)
	{
		// The dotted string is the name Lua code uses for the type. Passing typeof(View) as the
		// last argument names the base type whose members this wrapper builds on.
		LuaScriptMgr.RegisterLib(L, "cn.sharesdk.unity3d.ShareSDK", typeof(cn.sharesdk.unity3d.ShareSDK), regs, fields, typeof(View));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _Createcn_sharesdk_unity3d_ShareSDK(IntPtr L)
	{
		// Lua scripts cannot create a ShareSDK through this wrapper, so calling New always ends in
		// this error.
		LuaDLL.luaL_error(L, "cn.sharesdk.unity3d.ShareSDK class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the Type cached in classType, which is initialised at the bottom of the class,
		// and reports one result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_appKey(IntPtr L)
	{
		// Slot 1 is the object being indexed. If it does not resolve to a ShareSDK, the error text
		// depends on its Lua type: a table gives "unknown member name", anything else (such as
		// nil) gives "attempt to index ... on a nil value".
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name appKey");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index appKey on a nil value");
			}
		}

		// appKey is pushed as a plain string value.
		LuaScriptMgr.Push(L, obj.appKey);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_appSecret(IntPtr L)
	{
		// Same null and type check as get_appKey, only the member name in the messages differs.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name appSecret");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index appSecret on a nil value");
			}
		}

		// appSecret is pushed as a plain string value.
		LuaScriptMgr.Push(L, obj.appSecret);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shareSDKUtils(IntPtr L)
	{
		// Same slot-1 check as the other getters.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shareSDKUtils");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shareSDKUtils on a nil value");
			}
		}

		// PushObject is used here instead of Push because shareSDKUtils is a ShareSDKImpl
		// reference and must reach Lua as a wrapped .NET object.
		LuaScriptMgr.PushObject(L, obj.shareSDKUtils);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_authHandler(IntPtr L)
	{
		// Same slot-1 check as the other getters.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name authHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index authHandler on a nil value");
			}
		}

		// Pushes whatever delegate is stored, which may be one built from a Lua function by
		// set_authHandler.
		LuaScriptMgr.Push(L, obj.authHandler);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shareHandler(IntPtr L)
	{
		// Same slot-1 check; the handler is pushed as stored.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shareHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shareHandler on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.shareHandler);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_showUserHandler(IntPtr L)
	{
		// Same slot-1 check; the handler is pushed as stored.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name showUserHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index showUserHandler on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.showUserHandler);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_getFriendsHandler(IntPtr L)
	{
		// Same slot-1 check; the handler is pushed as stored.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name getFriendsHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index getFriendsHandler on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.getFriendsHandler);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_followFriendHandler(IntPtr L)
	{
		// Same slot-1 check; the handler is pushed as stored.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name followFriendHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index followFriendHandler on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.followFriendHandler);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_appKey(IntPtr L)
	{
		// Slot 1 must be the ShareSDK instance; the same two error messages as the getters apply
		// if it is not.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name appKey");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index appKey on a nil value");
			}
		}

		// The new value is taken from stack slot 3 as a string; slot 2 is not read.
		obj.appKey = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_appSecret(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name appSecret");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index appSecret on a nil value");
			}
		}

		// Like set_appKey, the value comes from slot 3 as a string.
		obj.appSecret = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shareSDKUtils(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shareSDKUtils");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shareSDKUtils on a nil value");
			}
		}

		// Slot 3 is converted with GetNetObject and cast to ShareSDKImpl, so a Lua value of
		// another .NET type fails on that conversion or cast.
		obj.shareSDKUtils = (cn.sharesdk.unity3d.ShareSDKImpl)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareSDKImpl));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_authHandler(IntPtr L)
	{
		// Slot 1 must resolve to a ShareSDK; the checks match the other setters.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name authHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index authHandler on a nil value");
			}
		}

        // The branch depends on the Lua type of the new value. A value that is not a Lua function
        // is treated as an existing .NET EventHandler and cast directly. A Lua function is wrapped
        // in a new delegate instead.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.authHandler = (cn.sharesdk.unity3d.ShareSDK.EventHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareSDK.EventHandler));
        }
        else
        {
            // The delegate's closure captures func and L, so each call into the handler runs the
            // Lua function on the state that was active when the setter ran.
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            obj.authHandler = (int arg0, cn.sharesdk.unity3d.ResponseState arg1, cn.sharesdk.unity3d.PlatformType arg2, Hashtable arg3) =>
            {
                // BeginPCall returns the stack top before the call. PCall and EndPCall both
                // receive that same oldTop, so the stack is restored to its previous height after
                // every invocation.
                int oldTop = func.BeginPCall();
                // Arguments go onto the stack in delegate order: the int, the ResponseState, the
                // PlatformType, then the Hashtable, matching the count of 4 passed to PCall.
                LuaScriptMgr.Push(L,  arg0 );
                LuaScriptMgr.Push( L, arg1 );
                LuaScriptMgr.Push( L, arg2 );
                // The Hashtable is pushed with PushObject, so the Lua function receives a wrapped
                // .NET Hashtable rather than a Lua table.
                LuaScriptMgr.PushObject( L, arg3 );
                // 4 must equal the number of values pushed above; changing the delegate's
                // parameters means changing both the pushes and this count.
                func.PCall(oldTop, 4 );
                func.EndPCall(oldTop);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shareHandler(IntPtr L)
	{
		// Slot-1 check identical to set_authHandler.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shareHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shareHandler on a nil value");
			}
		}

        // Same function-or-delegate choice as set_authHandler, applied to shareHandler.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.shareHandler = (cn.sharesdk.unity3d.ShareSDK.EventHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareSDK.EventHandler));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            obj.shareHandler = (int arg0, cn.sharesdk.unity3d.ResponseState arg1, cn.sharesdk.unity3d.PlatformType arg2, Hashtable arg3) =>
            {
                int oldTop = func.BeginPCall();
                LuaScriptMgr.Push(L,  arg0 );
                LuaScriptMgr.Push( L, arg1 );
                LuaScriptMgr.Push( L, arg2 );
                LuaScriptMgr.PushObject( L, arg3 );
                func.PCall(oldTop, 4 );
                func.EndPCall(oldTop);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_showUserHandler(IntPtr L)
	{
		// Slot-1 check identical to set_authHandler.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name showUserHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index showUserHandler on a nil value");
			}
		}

        // Same function-or-delegate choice as set_authHandler, applied to showUserHandler.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.showUserHandler = (cn.sharesdk.unity3d.ShareSDK.EventHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareSDK.EventHandler));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            obj.showUserHandler = (int arg0, cn.sharesdk.unity3d.ResponseState arg1, cn.sharesdk.unity3d.PlatformType arg2, Hashtable arg3) =>
            {
                int oldTop = func.BeginPCall();
                LuaScriptMgr.Push(L,  arg0 );
                LuaScriptMgr.Push( L, arg1 );
                LuaScriptMgr.Push( L, arg2 );
                LuaScriptMgr.PushObject( L, arg3 );
                func.PCall(oldTop, 4 );
                func.EndPCall(oldTop);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_getFriendsHandler(IntPtr L)
	{
		// Slot-1 check identical to set_authHandler.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name getFriendsHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index getFriendsHandler on a nil value");
			}
		}

        // Same function-or-delegate choice as set_authHandler, applied to getFriendsHandler.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.getFriendsHandler = (cn.sharesdk.unity3d.ShareSDK.EventHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareSDK.EventHandler));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            obj.getFriendsHandler = (int arg0, cn.sharesdk.unity3d.ResponseState arg1, cn.sharesdk.unity3d.PlatformType arg2, Hashtable arg3) =>
            {
                int oldTop = func.BeginPCall();
                LuaScriptMgr.Push(L,  arg0 );
                LuaScriptMgr.Push( L, arg1 );
                LuaScriptMgr.Push( L, arg2 );
                LuaScriptMgr.PushObject( L, arg3 );
                func.PCall(oldTop, 4 );
                func.EndPCall(oldTop);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_followFriendHandler(IntPtr L)
	{
		// Slot-1 check identical to set_authHandler.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name followFriendHandler");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index followFriendHandler on a nil value");
			}
		}

        // Same function-or-delegate choice as set_authHandler, applied to followFriendHandler.
        LuaTypes funcType = LuaDLL.lua_type(L, 3);

        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            obj.followFriendHandler = (cn.sharesdk.unity3d.ShareSDK.EventHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareSDK.EventHandler));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
            obj.followFriendHandler = (int arg0, cn.sharesdk.unity3d.ResponseState arg1, cn.sharesdk.unity3d.PlatformType arg2, Hashtable arg3) =>
            {
                int oldTop = func.BeginPCall();
                LuaScriptMgr.Push(L,  arg0 );
                LuaScriptMgr.Push( L, arg1 );
                LuaScriptMgr.Push( L, arg2 );
                LuaScriptMgr.PushObject( L, arg3 );
                func.PCall(oldTop, 4 );
                func.EndPCall(oldTop);
            };
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnError(IntPtr L)
	{
		// Exactly five stack values are required: the instance plus four arguments. Any other
		// count fails in CheckArgsCount before anything is read.
		LuaScriptMgr.CheckArgsCount(L, 5);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		// Lua numbers are truncated by the int cast, so 2.9 arrives as 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// PlatformType is read with GetNetObject, so slot 3 must hold a wrapped .NET PlatformType
		// value rather than a bare Lua number.
		cn.sharesdk.unity3d.PlatformType arg1 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.PlatformType));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		// The fourth argument must already be a .NET Hashtable; a plain Lua table is not converted
		// here.
		System.Collections.Hashtable arg3 = (System.Collections.Hashtable)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Hashtable));
		obj.OnError(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnComplete(IntPtr L)
	{
		// Same five-slot layout and conversions as OnError: instance, int, PlatformType, int,
		// Hashtable.
		LuaScriptMgr.CheckArgsCount(L, 5);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		cn.sharesdk.unity3d.PlatformType arg1 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.PlatformType));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		System.Collections.Hashtable arg3 = (System.Collections.Hashtable)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Hashtable));
		obj.OnComplete(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnCancel(IntPtr L)
	{
		// Four stack values: the instance, an int, a PlatformType and an int. There is no
		// Hashtable, unlike OnError and OnComplete.
		LuaScriptMgr.CheckArgsCount(L, 4);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		cn.sharesdk.unity3d.PlatformType arg1 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.PlatformType));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.OnCancel(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitSDK(IntPtr L)
	{
		// The overload is chosen by the stack count alone, the instance included. For example,
		// obj:InitSDK("k") gives a count of 2 and calls the one-string form, and obj:InitSDK("k",
		// "s") gives 3 and calls the two-string form.
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.InitSDK(arg0);
			return 0;
		}
		else if (count == 3)
		{
			cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			obj.InitSDK(arg0, arg1);
			return 0;
		}

		// Reached for any count other than 2 or 3, such as calling InitSDK with no arguments
		// (count 1).
		LuaDLL.luaL_error(L, "invalid arguments to method: cn.sharesdk.unity3d.ShareSDK.InitSDK");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPlatformConfig(IntPtr L)
	{
		// The configuration must be a .NET Hashtable in slot 2; GetNetObject does the type
		// conversion.
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		System.Collections.Hashtable arg0 = (System.Collections.Hashtable)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Hashtable));
        obj.SetPlatformConfig(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Authorize(IntPtr L)
	{
		// Each of the single-platform calls below expects exactly the instance and one
		// PlatformType.
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// The int returned by Authorize is passed back to Lua as the single result.
		int o = obj.Authorize(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelAuthorize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// CancelAuthorize returns nothing, so the callback pushes no value and returns 0.
		obj.CancelAuthorize(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAuthorized(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// The bool result is pushed as a Lua boolean.
		bool o = obj.IsAuthorized(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsClientValid(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// Same layout as IsAuthorized: one PlatformType in, one boolean out.
		bool o = obj.IsClientValid(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUserInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// The int returned by GetUserInfo becomes the single Lua result.
		int o = obj.GetUserInfo(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShareContent(IntPtr L)
	{
		// Both overloads take three stack values, so the count alone cannot choose between them.
		// CheckTypes compares slots 1 to 3 against each signature, and the PlatformType[] form is
		// tried first. If neither matches, the call ends in the error below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(cn.sharesdk.unity3d.ShareSDK), typeof(cn.sharesdk.unity3d.PlatformType[]), typeof(cn.sharesdk.unity3d.ShareContent)))
		{
			cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
			// The array form converts slot 2 with GetArrayObject, which yields a PlatformType[].
			cn.sharesdk.unity3d.PlatformType[] arg0 = LuaScriptMgr.GetArrayObject<cn.sharesdk.unity3d.PlatformType>(L, 2);
			cn.sharesdk.unity3d.ShareContent arg1 = (cn.sharesdk.unity3d.ShareContent)LuaScriptMgr.GetLuaObject(L, 3);
			int o = obj.ShareContent(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(cn.sharesdk.unity3d.ShareSDK), typeof(cn.sharesdk.unity3d.PlatformType), typeof(cn.sharesdk.unity3d.ShareContent)))
		{
			cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
			// In the single-platform form, slot 2 is read with GetLuaObject and cast straight to
			// PlatformType, since CheckTypes has already matched its type.
			cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetLuaObject(L, 2);
			cn.sharesdk.unity3d.ShareContent arg1 = (cn.sharesdk.unity3d.ShareContent)LuaScriptMgr.GetLuaObject(L, 3);
			int o = obj.ShareContent(arg0, arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: cn.sharesdk.unity3d.ShareSDK.ShareContent");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowPlatformList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		// Slot 2 is converted to a PlatformType[] array, and slot 3 must be a ShareContent.
		cn.sharesdk.unity3d.PlatformType[] arg0 = LuaScriptMgr.GetArrayObject<cn.sharesdk.unity3d.PlatformType>(L, 2);
		cn.sharesdk.unity3d.ShareContent arg1 = (cn.sharesdk.unity3d.ShareContent)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareContent));
		// Slots 4 and 5 are two ints, each truncated from a Lua number, and are passed on in that
		// order after the platforms and content.
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		int o = obj.ShowPlatformList(arg0, arg1, arg2, arg3);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowShareContentEditor(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Three stack values: the instance, one PlatformType and a ShareContent; the int result is
		// pushed back.
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		cn.sharesdk.unity3d.ShareContent arg1 = (cn.sharesdk.unity3d.ShareContent)LuaScriptMgr.GetNetObject(L, 3, typeof(cn.sharesdk.unity3d.ShareContent));
		int o = obj.ShowShareContentEditor(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFriendList(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// After the platform come two ints from slots 3 and 4, passed on in stack order.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		int o = obj.GetFriendList(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddFriend(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// Slot 3 is read as a Lua string and passed with the platform; the int result is pushed.
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		int o = obj.AddFriend(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAuthInfo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
		// The Hashtable is pushed with PushObject, so Lua receives a wrapped .NET Hashtable rather
		// than a Lua table.
		System.Collections.Hashtable o = obj.GetAuthInfo(arg0);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisableSSO(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		// Slot 2 is read as a Lua boolean and passed straight through; nothing is returned.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.DisableSSO(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartShare(IntPtr L)
	{
		// Eleven values: the instance, one int from slot 2, then nine strings from slots 3 to 11.
		// They are passed on in exactly that stack order, so swapping two Lua arguments swaps the
		// strings the call receives.
		LuaScriptMgr.CheckArgsCount(L, 11);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		string arg4 = LuaScriptMgr.GetLuaString(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		string arg7 = LuaScriptMgr.GetLuaString(L, 9);
		string arg8 = LuaScriptMgr.GetLuaString(L, 10);
		string arg9 = LuaScriptMgr.GetLuaString(L, 11);
		obj.StartShare(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlatformTypeAuthLogin(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		cn.sharesdk.unity3d.ShareSDK obj = (cn.sharesdk.unity3d.ShareSDK)LuaScriptMgr.GetUnityObjectSelf(L, 1, "cn.sharesdk.unity3d.ShareSDK");
		// One PlatformType argument; the call returns nothing to Lua.
		cn.sharesdk.unity3d.PlatformType arg0 = (cn.sharesdk.unity3d.PlatformType)LuaScriptMgr.GetNetObject(L, 2, typeof(cn.sharesdk.unity3d.PlatformType));
        obj.PlatformTypeAuthLogin(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Both operands are converted with as to UnityEngine.Object, so an operand that is not a
		// Unity object becomes null before the comparison.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's == operator, so the Unity equality rules for these
		// objects apply rather than plain reference equality.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Cached Type handed to Lua by GetClassType.
	/// </summary>
	static Type classType = typeof(cn.sharesdk.unity3d.ShareSDK);
}
