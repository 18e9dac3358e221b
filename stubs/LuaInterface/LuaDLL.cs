// Stand-in for the Lua runtime plug-in (LuaInterface): its C API calls, mapped onto the KeraLua
// package (real Lua 5.4). luaL_error throws; the function that Lua called turns the exception
// into a Lua error once it is back in Lua, so no error jumps across managed frames.
using System;

namespace LuaInterface {
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public enum LuaTypes {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8,
    }

    public struct LuaMethod {
        public string name;
        public LuaCSFunction func;
        public LuaMethod(string name, LuaCSFunction func) { this.name = name; this.func = func; }
    }

    public struct LuaField {
        public string name;
        public LuaCSFunction getter;
        public LuaCSFunction setter;
        public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter) { this.name = name; this.getter = getter; this.setter = setter; }
    }

    /// <summary>An error raised for Lua from C#; it reaches the script as a Lua error with this message.</summary>
    public class LuaException : Exception {
        public LuaException(string message) : base(message) { }
    }

    public static class LuaDLL {
        public static int luaL_error(IntPtr L, string message) { throw new LuaException(message); }
        public static LuaTypes lua_type(IntPtr L, int index) { return (LuaTypes)(int)KeraLua.Lua.FromIntPtr(L).Type(index); }
        public static int lua_gettop(IntPtr L) { return KeraLua.Lua.FromIntPtr(L).GetTop(); }
        public static double lua_tonumber(IntPtr L, int index) { return KeraLua.Lua.FromIntPtr(L).ToNumber(index); }
    }
}
