/*
 * Exposes the LongPressEvent component to Lua scripts through a method table and a field table
 * that Register hands to LuaScriptMgr along with UIEventListener as the base type. Every callback
 * reads its arguments from the Lua stack and returns how many results it pushed back. Lua cannot
 * create instances here, because "New" always raises an error.
 */
using System;
using LuaInterface;

public class SimpleFramework_LongPressEventWrap 
{
    /// <summary>
    /// Each Lua-visible name maps to a callback; "__eq" lets Lua's == operator compare wrapped
    /// objects.
    /// </summary>
    private static LuaMethod[] methods = new LuaMethod[]
    {
        new LuaMethod("AddLongPressEvent", AddLongPressEvent),
        new LuaMethod("OnDestroy", OnDestroy),
        new LuaMethod("New", _CreateSimpleFramework_LongPressEvent),
        new LuaMethod("GetClassType", GetClassType),
        new LuaMethod("__eq", Lua_Eq),
    };

    /// <summary>
    /// The field is reached from Lua through the getter and setter pair rather than by direct
    /// access.
    /// </summary>
    private static LuaField[] fields = new LuaField[]
    {
        new LuaField("_longClickDuration", get__longClickDuration, set__longClickDuration),
    };

    public static void Register(IntPtr L)
    {
		// Passing UIEventListener as the base type lets members not listed here resolve through
		// that type's registration.
		LuaScriptMgr.RegisterLib(L, "SimpleFramework.LongPressEvent", typeof(SimpleFramework.LongPressEvent), methods, fields, typeof(UIEventListener));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateSimpleFramework_LongPressEvent(IntPtr L)
    {
        // The trailing return is never reached, since luaL_error does not return to the caller.
        LuaDLL.luaL_error(L, "SimpleFramework.LongPressEvent class does not have a constructor function");
        return 0;
    }

    static Type classType = typeof(SimpleFramework.LongPressEvent);

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get__longClickDuration(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        SimpleFramework.LongPressEvent obj = (SimpleFramework.LongPressEvent)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            // A table at slot 1 means a Lua table was indexed with this key, so the error reports
            // an unknown member instead of a nil receiver.
            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name _longClickDuration");
            else
                LuaDLL.luaL_error(L, "attempt to index _longClickDuration on a nil value");
        }

        // This line is reached only with a non-null obj, because luaL_error above never returns.
        LuaScriptMgr.Push(L, obj._longClickDuration);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set__longClickDuration(IntPtr L)
    {
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        SimpleFramework.LongPressEvent obj = (SimpleFramework.LongPressEvent)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            if (types == LuaTypes.LUA_TTABLE)
                LuaDLL.luaL_error(L, "unknown member name _longClickDuration");
            else
                LuaDLL.luaL_error(L, "attempt to index _longClickDuration on a nil value");
        }

        // Slot 3 holds the assigned value, since the setter is called with object, key and value.
        // The double from GetNumber is narrowed to float.
        obj._longClickDuration = (float)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddLongPressEvent(IntPtr L)
    {
        // The count of two includes the self argument at slot 1.
        LuaScriptMgr.CheckArgsCount(L, 2);
        SimpleFramework.LongPressEvent obj = (SimpleFramework.LongPressEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.LongPressEvent");
        LuaFunction arg0 = LuaScriptMgr.GetLuaFunction(L, 2);
        obj.AddLongPressEvent(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnDestroy(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        SimpleFramework.LongPressEvent obj = (SimpleFramework.LongPressEvent)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SimpleFramework.LongPressEvent");
        obj.OnDestroy();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Lua_Eq(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // Values that are not UnityEngine.Object become null through "as", so two such values
        // compare equal. Unity's == also treats a destroyed object as equal to null.
        UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
