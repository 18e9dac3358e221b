/*
 * Exposes the methods of SimpleFramework.Manager.ChatView to Lua scripts as a set of static
 * callbacks. Register builds a table mapping script-visible names to those callbacks and hands it
 * to LuaScriptMgr.RegisterLib, which has to happen before any script calls these names. Every
 * instance callback takes the same path: check the argument count, read the ChatView receiver from
 * slot 1, convert slots 2 onward to the C# parameter types in order, call the method, and push a
 * result only when the method returns one. No state is kept between calls; the one static field
 * only caches the wrapped Type.
 */
using System;
using LuaInterface;

/// <summary>
/// All members are static; scripts reach them only through the delegates that Register collects.
/// </summary>
public class SimpleFramework_Manager_ChatViewWrap
{
    /// <summary>
    /// Call this once per interpreter before scripts use the ChatView table. Entries are looked up
    /// by their string names, so their order in regs does not matter. To expose another ChatView
    /// method, write a wrapper below and add its pair here, spelled exactly as scripts will call
    /// it.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // Three names here are not ChatView methods. New is the constructor slot, GetClassType
        // returns the Type, and __eq is the name Lua looks up as the equality metamethod when
        // scripts compare two values with ==.
        LuaMethod[] regs = new LuaMethod[]
        {
	    new LuaMethod("DoHandleChatAudioDir", DoHandleChatAudioDir),
	    new LuaMethod("InitYouMeSdk", InitYouMeSdk),
	    new LuaMethod("Login", Login),
	    new LuaMethod("Logout", Logout),
	    new LuaMethod("OnLogin", OnLogin),
	    new LuaMethod("OnLogout", OnLogout),
	    new LuaMethod("JoinChatRoom", JoinChatRoom),
	    new LuaMethod("ExitChatRoom", ExitChatRoom),
	    new LuaMethod("OnJoinRoom", OnJoinRoom),
	    new LuaMethod("OnLeaveRoom", OnLeaveRoom),
	    new LuaMethod("OnUserJoinChatRoom", OnUserJoinChatRoom),
	    new LuaMethod("OnUserLeaveChatRoom", OnUserLeaveChatRoom),
	    new LuaMethod("OnAccusationResultNotify", OnAccusationResultNotify),
	    new LuaMethod("SendTextMsg", SendTextMsg),
	    new LuaMethod("SendAudioMsg", SendAudioMsg),
	    new LuaMethod("StopAndSendAudioMsg", StopAndSendAudioMsg),
	    new LuaMethod("CancelAudioMsg", CancelAudioMsg),
	    new LuaMethod("OnQueryHistoryMessage", OnQueryHistoryMessage),
	    new LuaMethod("OnSendMessageStatus", OnSendMessageStatus),
	    new LuaMethod("OnStartSendAudioMessage", OnStartSendAudioMessage),
	    new LuaMethod("OnSendAudioMessageStatus", OnSendAudioMessageStatus),
	    new LuaMethod("OnStopAudioSpeechStatus", OnStopAudioSpeechStatus),
	    new LuaMethod("OnRecvMessage", OnRecvMessage),
	    new LuaMethod("OnRecvNewMessage", OnRecvNewMessage),
	    new LuaMethod("OnTranslateTextComplete", OnTranslateTextComplete),
	    new LuaMethod("StartDownloadVoice", StartDownloadVoice),
	    new LuaMethod("OnDownload", OnDownload),
	    new LuaMethod("OnDownloadByUrl", OnDownloadByUrl),
	    new LuaMethod("OnPlayCompletion", OnPlayCompletion),
	    new LuaMethod("OnGetMicrophoneStatus", OnGetMicrophoneStatus),
	    new LuaMethod("OnGetContact", OnGetContact),
	    new LuaMethod("OnGetUserInfo", OnGetUserInfo),
	    new LuaMethod("OnQueryUserStatus", OnQueryUserStatus),
	    new LuaMethod("GetMyNearbyUsers", GetMyNearbyUsers),
	    new LuaMethod("OnUpdateLocation", OnUpdateLocation),
	    new LuaMethod("OnGetNearbyObjects", OnGetNearbyObjects),
	    new LuaMethod("FilterKeyWord", FilterKeyWord),
	    new LuaMethod("GetChatFaceText", GetChatFaceText),
	    new LuaMethod("New", _CreateSimpleFramework_Manager_ChatView),
	    new LuaMethod("GetClassType", GetClassType),
	    new LuaMethod("__eq", Lua_Eq),
        };

        // Because this array is empty, this wrapper exposes no fields or properties of ChatView to
        // Lua, only the methods listed above.
        LuaField[] fields = new LuaField[0];

        // The dotted string is the path scripts use to reach the library. MonoBehaviour is passed
        // as the base type for the registration.
        LuaScriptMgr.RegisterLib(L, "SimpleFramework.Manager.ChatView", typeof(SimpleFramework.Manager.ChatView), regs, fields, typeof(UnityEngine.MonoBehaviour));
    }

    /// <summary>
    /// On platforms compiled ahead of time, this attribute lets a static method be handed to native
    /// Lua code as a callback. Every callback in this class carries it and is static for that
    /// reason.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateSimpleFramework_Manager_ChatView(IntPtr L)
    {
        // luaL_error raises a Lua error and does not return. Scripts therefore cannot create a
        // ChatView through New; they can only work with instances handed to them.
        LuaDLL.luaL_error(L, "SimpleFramework.Manager.ChatView class does not have a constructor function");
        return 0;
    }

    /// <summary>
    /// The static initializer sets this once, and GetClassType pushes this same Type object on
    /// every call.
    /// </summary>
    static Type classType = typeof(SimpleFramework.Manager.ChatView);

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
		LuaScriptMgr.Push(L, classType);
        // Returning 1 tells Lua that exactly one pushed value, the Type, is the result of the
        // call.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int DoHandleChatAudioDir(IntPtr L)
    {
		// The expected count includes the receiver, so 3 means self plus two strings. A script
		// that writes chat.DoHandleChatAudioDir(a, b) with a dot instead of a colon passes only
		// two values and fails this check.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The cast to ChatView is direct. If slot 1 holds an object of another type, the cast
		// throws InvalidCastException instead of yielding null.
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		// The strings are read from slot 2 and then slot 3, matching the parameter order of the C#
		// method.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.DoHandleChatAudioDir(arg0, arg1);
		// Returning 0 means the Lua call yields no values.
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int InitYouMeSdk(IntPtr L)
    {
		// This has the same layout as DoHandleChatAudioDir: the receiver plus two strings, passed
		// through unchanged.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.InitYouMeSdk(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Login(IntPtr L)
    {
		// Only the receiver is expected, so a call from Lua that passes any extra value fails the
		// count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		obj.Login();
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Logout(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		obj.Logout();
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnLogin(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
// The error code arrives as a .NET object requested by its enum type, not as a Lua number. The
// cast from object then unboxes it to the enum.
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnLogin(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnLogout(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		obj.OnLogout();
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int JoinChatRoom(IntPtr L)
    {
		// Two slots are expected: the receiver and a single string.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.JoinChatRoom(arg0);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ExitChatRoom(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.ExitChatRoom(arg0);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnJoinRoom(IntPtr L)
    {
		// This has the same layout as OnLogin: an error code in slot 2 and a string in slot 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnJoinRoom(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnLeaveRoom(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnLeaveRoom(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnUserJoinChatRoom(IntPtr L)
    {
		// Both values after the receiver are strings, read in slot order and forwarded as they
		// are.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnUserJoinChatRoom(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnUserLeaveChatRoom(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnUserLeaveChatRoom(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnAccusationResultNotify(IntPtr L)
    {
		// Four slots are expected: the receiver, an accusation result enum, a string and a number.
		LuaScriptMgr.CheckArgsCount(L, 4);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.AccusationDealResult arg0 = (YIMEngine.AccusationDealResult)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.AccusationDealResult));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// GetNumber returns a double, and the cast to uint truncates toward zero, so 7.9 becomes
		// 7. In C#'s default unchecked context, a value outside uint's range, such as -1, gives an
		// unspecified result.
		uint arg2 = (uint)LuaScriptMgr.GetNumber(L, 4);
		obj.OnAccusationResultNotify(arg0, arg1, arg2);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SendTextMsg(IntPtr L)
    {
		// The number sits between the two strings, so the Lua call must pass (self, string,
		// number, string) in that order.
		LuaScriptMgr.CheckArgsCount(L, 4);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.SendTextMsg(arg0, arg1, arg2);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SendAudioMsg(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.SendAudioMsg(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int StopAndSendAudioMsg(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The int returned by StopAndSendAudioMsg is pushed as a Lua number and becomes the single
		// result.
		int o = obj.StopAndSendAudioMsg(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CancelAudioMsg(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 1);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		// Like StopAndSendAudioMsg, this returns one value, but it expects no arguments besides
		// the receiver.
		int o = obj.CancelAudioMsg();
		LuaScriptMgr.Push(L, o);
		return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnQueryHistoryMessage(IntPtr L)
    {
		// Five slots are expected: the receiver, an error code, a string, an int and a list.
		LuaScriptMgr.CheckArgsCount(L, 5);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
// Slot 5 must already hold a .NET List of HistoryMsg. GetNetObject is asked for that exact generic
// type, and the direct cast to it follows.
System.Collections.Generic.List<YIMEngine.HistoryMsg> arg3 = (System.Collections.Generic.List<YIMEngine.HistoryMsg>)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Generic.List<YIMEngine.HistoryMsg>));
		obj.OnQueryHistoryMessage(arg0, arg1, arg2, arg3);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnSendMessageStatus(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		// This ulong passes through a Lua number, which is a double. A double holds integers
		// exactly only up to 2^53, so a value of 2^53 + 1 arrives here as 2^53.
		ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 2);
YIMEngine.ErrorCode arg1 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 3, typeof(YIMEngine.ErrorCode));
		obj.OnSendMessageStatus(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnStartSendAudioMessage(IntPtr L)
    {
		// Six slots are expected: the receiver, a ulong, an error code, two strings and an int.
		// OnSendAudioMessageStatus below reads the same layout.
		LuaScriptMgr.CheckArgsCount(L, 6);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 2);
YIMEngine.ErrorCode arg1 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 3, typeof(YIMEngine.ErrorCode));
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
		obj.OnStartSendAudioMessage(arg0, arg1, arg2, arg3, arg4);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnSendAudioMessageStatus(IntPtr L)
    {
		// The slot layout and conversions here match OnStartSendAudioMessage exactly.
		LuaScriptMgr.CheckArgsCount(L, 6);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		ulong arg0 = (ulong)LuaScriptMgr.GetNumber(L, 2);
YIMEngine.ErrorCode arg1 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 3, typeof(YIMEngine.ErrorCode));
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string arg3 = LuaScriptMgr.GetLuaString(L, 5);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
		obj.OnSendAudioMessageStatus(arg0, arg1, arg2, arg3, arg4);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnStopAudioSpeechStatus(IntPtr L)
    {
		// Eight slots are expected. Here the error code comes first and the ulong second, the
		// reverse of the two audio status handlers above, so a Lua caller must order them
		// accordingly.
		LuaScriptMgr.CheckArgsCount(L, 8);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		ulong arg1 = (ulong)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
		string arg5 = LuaScriptMgr.GetLuaString(L, 7);
		string arg6 = LuaScriptMgr.GetLuaString(L, 8);
		obj.OnStopAudioSpeechStatus(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnRecvMessage(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
// The value is requested as the base message type, and whatever derived object slot 2 holds is
// passed on through that base reference.
YIMEngine.MessageInfoBase arg0 = (YIMEngine.MessageInfoBase)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.MessageInfoBase));
		obj.OnRecvMessage(arg0);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnRecvNewMessage(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
// The chat type enum is unboxed from a .NET object, in the same way as the error codes elsewhere.
YIMEngine.ChatType arg0 = (YIMEngine.ChatType)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ChatType));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnRecvNewMessage(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnTranslateTextComplete(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 5);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		uint arg1 = (uint)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
// This callback converts two different enum types, ErrorCode in slot 2 and LanguageCode in slot 5,
// each unboxed by its own cast.
YIMEngine.LanguageCode arg3 = (YIMEngine.LanguageCode)LuaScriptMgr.GetNetObject(L, 5, typeof(YIMEngine.LanguageCode));
		obj.OnTranslateTextComplete(arg0, arg1, arg2, arg3);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int StartDownloadVoice(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// The int returned by StartDownloadVoice becomes the only Lua result of this call.
		int o = obj.StartDownloadVoice(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnDownload(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 4);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
// Each .NET-typed slot goes through GetNetObject with its own requested type: the enum in slot 2
// and the message object in slot 3.
YIMEngine.MessageInfoBase arg1 = (YIMEngine.MessageInfoBase)LuaScriptMgr.GetNetObject(L, 3, typeof(YIMEngine.MessageInfoBase));
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.OnDownload(arg0, arg1, arg2);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnDownloadByUrl(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 4);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		// Unlike OnDownload, both values after the error code are plain strings.
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.OnDownloadByUrl(arg0, arg1, arg2);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnPlayCompletion(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.OnPlayCompletion(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnGetMicrophoneStatus(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
// The device status enum is the only argument besides the receiver.
YIMEngine.AudioDeviceStatus arg0 = (YIMEngine.AudioDeviceStatus)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.AudioDeviceStatus));
		obj.OnGetMicrophoneStatus(arg0);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnGetContact(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
// Slot 2 must already hold a .NET List of string. GetNetObject is asked for that exact generic
// type before the cast.
System.Collections.Generic.List<string> arg0 = (System.Collections.Generic.List<string>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<string>));
		obj.OnGetContact(arg0);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnGetUserInfo(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
// The user info object is requested by its own .NET type and passed on as is.
YIMEngine.IMUserInfo arg1 = (YIMEngine.IMUserInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(YIMEngine.IMUserInfo));
		obj.OnGetUserInfo(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnQueryUserStatus(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 4);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
// This mixes two enums, the error code in slot 2 and the user status in slot 4, around a string in
// slot 3.
YIMEngine.UserStatus arg2 = (YIMEngine.UserStatus)LuaScriptMgr.GetNetObject(L, 4, typeof(YIMEngine.UserStatus));
		obj.OnQueryUserStatus(arg0, arg1, arg2);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetMyNearbyUsers(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		// The conversion truncates, so a Lua value of 2.5 reaches GetMyNearbyUsers as 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.GetMyNearbyUsers(arg0);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnUpdateLocation(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
// The location object is requested by its .NET type, after the error code.
YIMEngine.GeographyLocation arg1 = (YIMEngine.GeographyLocation)LuaScriptMgr.GetNetObject(L, 3, typeof(YIMEngine.GeographyLocation));
		obj.OnUpdateLocation(arg0, arg1);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int OnGetNearbyObjects(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 5);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
YIMEngine.ErrorCode arg0 = (YIMEngine.ErrorCode)LuaScriptMgr.GetNetObject(L, 2, typeof(YIMEngine.ErrorCode));
System.Collections.Generic.List<YIMEngine.RelativeLocation> arg1 = (System.Collections.Generic.List<YIMEngine.RelativeLocation>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<YIMEngine.RelativeLocation>));
		// Two uint values follow the list, in slots 4 and 5. Each is truncated from a double, as
		// in OnAccusationResultNotify.
		uint arg2 = (uint)LuaScriptMgr.GetNumber(L, 4);
		uint arg3 = (uint)LuaScriptMgr.GetNumber(L, 5);
		obj.OnGetNearbyObjects(arg0, arg1, arg2, arg3);
		return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int FilterKeyWord(IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 2);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The string returned by FilterKeyWord is pushed back to Lua as the one result.
		string o = obj.FilterKeyWord(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetChatFaceText(IntPtr L)
    {
		// Nine slots are expected, the most of any wrapper here: the receiver, a UILabel, an int,
		// a string, three ints, a bool and a Lua function.
		LuaScriptMgr.CheckArgsCount(L, 9);
		SimpleFramework.Manager.ChatView obj = (SimpleFramework.Manager.ChatView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.Manager.ChatView");
// The UILabel is read with GetUnityObject rather than GetNetObject, the only non-receiver Unity
// object read in this class.
UILabel arg0 = (UILabel)LuaScriptMgr.GetUnityObject(L, 2, typeof(UILabel));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 5);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 6);
		int arg5 = (int)LuaScriptMgr.GetNumber(L, 7);
		// The bool in slot 8 is read with GetBoolean and sits between the three ints and the
		// function.
		bool arg6 = LuaScriptMgr.GetBoolean(L, 8);
// Slot 9 is wrapped as a LuaFunction, so GetChatFaceText receives a callable reference to the
// script function rather than a plain value.
LuaFunction arg7 = LuaScriptMgr.GetLuaFunction(L, 9);
		obj.GetChatFaceText(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
		return 0;
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Both operands are counted, since Lua passes the two compared values as this metamethod's
		// arguments.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast yields null, rather than throwing, for any value that is not a
		// UnityEngine.Object.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object overloads ==, and that operator also treats a destroyed object as
		// equal to null. A destroyed ChatView therefore compares equal to a second operand that
		// became null after the cast.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		// The comparison result is pushed as a Lua boolean and returned as one value.
		return 1;
	}
}
