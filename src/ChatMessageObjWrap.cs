/*
 * Exposes ChatMessageObj to Lua. Register passes a method table and a field table to
 * LuaScriptMgr.RegisterLib under the name "ChatMessageObj", with System.Object as the base type.
 * The method table holds the constructor and the type lookup; the field table pairs each field
 * name with a getter and a setter. Every callback takes the Lua state, finds the target object in
 * stack slot 1, and either pushes one value (getters return 1) or writes the value found in slot 3
 * (setters return 0).
 */
using System;
using LuaInterface;

public class ChatMessageObjWrap
{
	/// <summary>
	/// The callbacks below are reachable from Lua only through the two tables built here, so they
	/// have no effect until this runs for a given Lua state.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// "New" routes to the constructor wrapper and "GetClassType" to the lookup that pushes the
		// cached classType.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("New", _CreateChatMessageObj),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each entry names the Lua-visible field and supplies its getter and setter, so all ten
		// fields can be both read and written from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("funName", get_funName, set_funName),
			new LuaField("code", get_code, set_code),
			new LuaField("msgId", get_msgId, set_msgId),
			new LuaField("sendId", get_sendId, set_sendId),
			new LuaField("recvId", get_recvId, set_recvId),
			new LuaField("txtMsg", get_txtMsg, set_txtMsg),
			new LuaField("param", get_param, set_param),
			new LuaField("duration", get_duration, set_duration),
			new LuaField("savePath", get_savePath, set_savePath),
			new LuaField("chatType", get_chatType, set_chatType),
		};

		// The library name, the wrapped type, both tables and the base type go to LuaScriptMgr
		// together, so renaming "ChatMessageObj" here changes the global that Lua code must use.
		LuaScriptMgr.RegisterLib(L, "ChatMessageObj", typeof(ChatMessageObj), methods, fields, typeof(System.Object));
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as a callback that native Lua code invokes,
	/// which matters under ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateChatMessageObj(IntPtr L)
	{
		// lua_gettop returns the number of values on the stack, which here is the number of
		// arguments passed to New.
		int count = LuaDLL.lua_gettop(L);

		// Only the one-argument form is accepted: ChatMessageObj.New("onChat") gives count 1 and
		// builds an object, while New() or New("a", "b") falls through to the error.
		if (count == 1)
		{
			// The single argument in slot 1 is read as a string and handed to the constructor.
			string funName = LuaScriptMgr.GetLuaString(L, 1);
			ChatMessageObj obj = new ChatMessageObj(funName);
			// The new object is pushed back to Lua, and the return value 1 tells Lua that one
			// result is on the stack.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		// luaL_error raises a Lua error and does not return normally, so the return 0 after it
		// only satisfies the C# signature.
		LuaDLL.luaL_error(L, "invalid arguments to method: ChatMessageObj.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the Type cached in the static classType field instead of calling typeof on each
		// call.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_funName(IntPtr L)
	{
		// Slot 1 holds the receiver, such as msg in msg.funName, and GetLuaObject maps that Lua
		// value to the C# object it stands for.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		// A null object splits into two errors: a Lua table gets "unknown member name", and any
		// other value, such as nil, gets "attempt to index ... on a nil value".
		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name funName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index funName on a nil value");
			}
		}

		// Because luaL_error does not return, this line runs only when obj is non-null, and it
		// pushes the current funName string.
		LuaScriptMgr.Push(L, obj.funName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_code(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name code");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index code on a nil value");
			}
		}

		// code is an int field, so Lua receives it as a number; the other getters follow the same
		// receiver check and differ only in the field they push.
		LuaScriptMgr.Push(L, obj.code);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_msgId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name msgId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index msgId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.msgId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sendId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sendId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sendId on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.sendId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_recvId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name recvId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index recvId on a nil value");
			}
		}

		// The same null handling as the other getters applies, so reading recvId from a nil value
		// reports the field name in its error.
		LuaScriptMgr.Push(L, obj.recvId);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_txtMsg(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name txtMsg");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index txtMsg on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.txtMsg);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_param(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name param");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.param);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index duration on a nil value");
			}
		}

		// duration reaches Lua as a number with the whole-number value that the setter stored.
		LuaScriptMgr.Push(L, obj.duration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_savePath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name savePath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index savePath on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.savePath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_chatType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name chatType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index chatType on a nil value");
			}
		}

		// chatType is pushed as a number, matching the int conversion in set_chatType.
		LuaScriptMgr.Push(L, obj.chatType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_funName(IntPtr L)
	{
		// Setters resolve the receiver from slot 1 exactly as the getters do, so a bad receiver
		// gives the same two error messages.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name funName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index funName on a nil value");
			}
		}

		// The assigned value is read from slot 3 as a string, and return 0 means nothing is pushed
		// back to Lua.
		obj.funName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_code(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name code");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index code on a nil value");
			}
		}

		// Lua numbers arrive as double, and the int cast truncates toward zero: 3.9 is stored as 3
		// and -2.7 as -2.
		obj.code = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_msgId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name msgId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index msgId on a nil value");
			}
		}

		// msgId is stored as a string, so an identifier that Lua holds as a number goes through
		// GetString rather than GetNumber.
		obj.msgId = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sendId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sendId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sendId on a nil value");
			}
		}

		obj.sendId = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_recvId(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name recvId");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index recvId on a nil value");
			}
		}

		obj.recvId = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_txtMsg(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name txtMsg");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index txtMsg on a nil value");
			}
		}

		// txtMsg takes the string in slot 3 directly, with no length or content check in this
		// wrapper.
		obj.txtMsg = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_param(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name param");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index param on a nil value");
			}
		}

		obj.param = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_duration(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name duration");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index duration on a nil value");
			}
		}

		// duration uses the same truncating conversion, so 1.5 is stored as 1 and the fractional
		// part is lost.
		obj.duration = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_savePath(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name savePath");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index savePath on a nil value");
			}
		}

		// savePath is assigned the string from slot 3 as given, with no path check in this
		// wrapper.
		obj.savePath = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_chatType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		ChatMessageObj obj = (ChatMessageObj)o;

		if (obj == null)
		{
			LuaTypes t = LuaDLL.lua_type(L, 1);

			if (t == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name chatType");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index chatType on a nil value");
			}
		}

		// chatType is converted from a Lua number with the same int cast as code and duration.
		obj.chatType = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	/// <summary>
	/// This static Type is set by the class's static initializer before GetClassType first reads
	/// it.
	/// </summary>
	static Type classType = typeof(ChatMessageObj);
}
