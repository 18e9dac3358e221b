// Stand-in for the Lua runtime plug-in (LuaScriptMgr): real Lua through KeraLua. Registered classes
// become dotted tables whose metatable finds methods, then field getters and setters, then those of
// the registered base type. C# objects are userdata bound to their type's metatable and read back
// as the same object; Lua functions and tables passed to C# are held by reference.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;
using UnityEngine;

public class LuaScriptMgr {
    public static LuaScriptMgr Instance { get; private set; }
    public LuaState lua;
    internal bool closed;

    static readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();
    static readonly Dictionary<int, object> objects = new Dictionary<int, object>();
    static readonly Dictionary<object, int> ids = new Dictionary<object, int>(new SameObject());
    static readonly Dictionary<int, int> userdataCount = new Dictionary<int, int>();
    static int nextId = 1;

    class SameObject : IEqualityComparer<object> {
        public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
        public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
    }

    const string Bootstrap = @"
local ERR, gc, eq, tostr, log = ...
local reg = {}
debug.getregistry().cs_err = ERR
debug.getregistry().cs_wrap = function(cf)
  local function check(...)
    if (...) == ERR then error((select(2, ...)), 0) end
    return ...
  end
  return function(...) return check(cf(...)) end
end
print = function(...)
  local t = table.pack(...)
  for i = 1, t.n do t[i] = tostring(t[i]) end
  log(table.concat(t, '\t'))
end
local function classTable(path)
  local t = _G
  for part in path:gmatch('[^.]+') do
    local n = rawget(t, part)
    if n == nil then n = {}; rawset(t, part, n) end
    t = n
  end
  return t
end
debug.getregistry().cs_generic = { __gc = gc, __eq = eq, __tostring = tostr }
debug.getregistry().cs_enum = function(path, values) setmetatable(classTable(path), { __index = values }) end
debug.getregistry().cs_register = function(path, tname, base, methods, getters, setters)
  local info = { methods = methods, getters = getters, setters = setters, base = base }
  reg[tname] = info
  local mt = { __gc = gc, __eq = eq, __tostring = tostr }
  for k, f in pairs(methods) do if k:sub(1, 2) == '__' then mt[k] = f end end
  mt.__index = function(self, k)
    local i = info
    while i do
      local f = i.methods[k]
      if f ~= nil then return f end
      local g = i.getters[k]
      if g ~= nil then return g(self, k) end
      i = reg[i.base]
    end
    return nil
  end
  mt.__newindex = function(self, k, v)
    local i = info
    while i do
      local s = i.setters[k]
      if s ~= nil then return s(self, k, v) end
      if i.getters[k] ~= nil then error('field ' .. tostring(k) .. ' is read-only', 2) end
      i = reg[i.base]
    end
    if type(self) == 'table' then rawset(self, k, v) else error('unknown member name ' .. tostring(k), 2) end
  end
  setmetatable(classTable(path), mt)
  return mt
end
";

    public LuaScriptMgr() {
        Instance = this;
        lua = new LuaState();
        Lua l = lua.lua;
        l.LoadString(Bootstrap, "LuaScriptMgr");
        l.NewTable();
        PushCS(l, Gc, false);
        PushCS(l, Eq, false);
        PushCS(l, ToStr, false);
        PushCS(l, Log, false);
        if (l.PCall(5, 0, 0) != LuaStatus.OK) throw new InvalidOperationException(l.ToString(-1, false));
    }

    /// <summary>Registers the project's wraps and points require at the data folder's Lua scripts.</summary>
    public void Start() {
        LuaBinder.Bind(lua.L);
        lua.DoString("package.path = '" + (SimpleFramework.Util.DataPath + "lua/").Replace("\\", "/") + "?.lua;' .. package.path");
    }

    public object[] DoFile(string name) {
        return lua.DoFile(SimpleFramework.Util.DataPath + "lua/" + name + ".lua");
    }

    public object[] CallLuaFunction(string name, params object[] args) {
        return Call(name, true, args);
    }

    /// <summary>Calls the global function at name; a missing one is logged when it must exist.</summary>
    object[] Call(string name, bool mustExist, object[] args) {
        LuaInterface.LuaFunction func = lua.GetFunction(name);
        if (func == null) {
            if (mustExist) Debug.LogError("Lua function " + name + " not exists");
            return null;
        }
        object[] results = func.Call(args);
        func.Dispose();
        return results;
    }

    public void Update() { Call("Update", false, null); }
    public void LateUpate() { Call("LateUpdate", false, null); }
    public void FixedUpdate() { Call("FixedUpdate", false, null); }

    public void Destroy() {
        if (closed) return;
        closed = true;
        lua.Close();
        if (Instance == this) Instance = null;
    }

    // ---- registration ----

    static void PushCS(Lua l, LuaCSFunction f, bool wrap = true) {
        KeraLua.LuaFunction kf = p => {
            try {
                return f(p);
            } catch (Exception e) {
                Lua s = Lua.FromIntPtr(p);
                while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                s.GetField(LuaRegistry.Index, "cs_err");
                s.PushString(e is LuaException ? e.Message : e.GetType().Name + ": " + e.Message);
                return 2;
            }
        };
        keep.Add(kf);
        if (!wrap) { l.PushCFunction(kf); return; }
        l.GetField(LuaRegistry.Index, "cs_wrap");
        l.PushCFunction(kf);
        l.PCall(1, 1, 0);
    }

    static void PushFunctions(Lua l, IEnumerable<KeyValuePair<string, LuaCSFunction>> fns) {
        l.NewTable();
        foreach (KeyValuePair<string, LuaCSFunction> kv in fns) {
            if (kv.Value == null) continue;
            PushCS(l, kv.Value);
            l.SetField(-2, kv.Key);
        }
    }

    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType) {
        Lua l = Lua.FromIntPtr(L);
        int top = l.GetTop();
        l.GetField(LuaRegistry.Index, "cs_register");
        l.PushString(libName);
        l.PushString(t.FullName);
        if (baseType == null) l.PushNil(); else l.PushString(baseType.FullName);
        PushFunctions(l, regs.Select(r => new KeyValuePair<string, LuaCSFunction>(r.name, r.func)));
        PushFunctions(l, fields.Select(f => new KeyValuePair<string, LuaCSFunction>(f.name, f.getter)));
        PushFunctions(l, fields.Select(f => new KeyValuePair<string, LuaCSFunction>(f.name, f.setter)));
        if (l.PCall(6, 1, 0) != LuaStatus.OK) throw new InvalidOperationException(l.ToString(-1, false));
        l.SetField((int)LuaRegistry.Index, "cs_mt:" + t.FullName);
        l.SetTop(top);
    }

    /// <summary>An enum's table: each named value read once, IntToEnum kept as a function.</summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs) {
        Lua l = Lua.FromIntPtr(L);
        int top = l.GetTop();
        l.GetField(LuaRegistry.Index, "cs_enum");
        l.PushString(libName);
        l.NewTable();
        foreach (LuaMethod m in regs) {
            PushCS(l, m.func);
            if (m.name != "IntToEnum") l.PCall(0, 1, 0);
            l.SetField(-2, m.name);
        }
        l.PCall(2, 0, 0);
        l.SetTop(top);
    }

    // ---- metamethods of C# objects ----

    static int Gc(IntPtr L) {
        int id = Marshal.ReadInt32(Lua.FromIntPtr(L).ToUserData(1));
        lock (objects) {
            if (userdataCount.ContainsKey(id) && --userdataCount[id] <= 0) {
                userdataCount.Remove(id);
                ids.Remove(objects[id]);
                objects.Remove(id);
            }
        }
        return 0;
    }

    static int Eq(IntPtr L) {
        object a = GetLuaObject(L, 1), b = GetLuaObject(L, 2);
        Lua.FromIntPtr(L).PushBoolean(a == null ? b == null : a.Equals(b));
        return 1;
    }

    static int ToStr(IntPtr L) {
        object o = GetLuaObject(L, 1);
        Lua.FromIntPtr(L).PushString(o == null ? "nil" : o.ToString());
        return 1;
    }

    static int Log(IntPtr L) {
        Debug.Log(Lua.FromIntPtr(L).ToString(1, false));
        return 0;
    }

    // ---- pushing ----

    public static void Push(IntPtr L, object o) {
        Lua l = Lua.FromIntPtr(L);
        if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) l.PushNil();
        else if (o is bool) l.PushBoolean((bool)o);
        else if (o is string) l.PushString((string)o);
        else if (o is float || o is double || o is decimal) l.PushNumber(Convert.ToDouble(o));
        else if (o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong) l.PushInteger(Convert.ToInt64(o));
        else if (o is LuaBase) ((LuaBase)o).PushSelf(l);
        else PushObject(L, o);
    }

    /// <summary>Pushes o as userdata; the same object gives the same userdata while Lua holds it.</summary>
    public static void PushObject(IntPtr L, object o) {
        Lua l = Lua.FromIntPtr(L);
        if (o == null) { l.PushNil(); return; }
        int id;
        lock (objects) {
            if (!ids.TryGetValue(o, out id)) {
                id = nextId++;
                ids[o] = id;
                objects[id] = o;
            }
        }
        l.GetField(LuaRegistry.Index, "cs_cache");
        if (l.Type(-1) != LuaType.Table) {
            l.Pop(1);
            l.NewTable();
            l.NewTable();
            l.PushString("v");
            l.SetField(-2, "__mode");
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.SetField((int)LuaRegistry.Index, "cs_cache");
        }
        if (l.RawGetInteger(-1, id) == LuaType.UserData) { l.Remove(-2); return; }
        l.Pop(1);
        Marshal.WriteInt32(l.NewUserData(4), id);
        lock (objects) userdataCount[id] = userdataCount.ContainsKey(id) ? userdataCount[id] + 1 : 1;
        PushMetaTable(l, o.GetType());
        l.SetMetaTable(-2);
        l.PushCopy(-1);
        l.RawSetInteger(-3, id);
        l.Remove(-2);
    }

    static void PushMetaTable(Lua l, Type type) {
        for (Type t = type; t != null; t = t.BaseType) {
            if (l.GetField(LuaRegistry.Index, "cs_mt:" + t.FullName) == LuaType.Table) return;
            l.Pop(1);
        }
        l.GetField(LuaRegistry.Index, "cs_generic");
    }

    // ---- reading ----

    internal static object ToObject(Lua l, int index) {
        switch (l.Type(index)) {
            case LuaType.Boolean: return l.ToBoolean(index);
            case LuaType.Number: return l.ToNumber(index);
            case LuaType.String: return l.ToString(index, false);
            case LuaType.UserData: {
                object o;
                lock (objects) objects.TryGetValue(Marshal.ReadInt32(l.ToUserData(index)), out o);
                return o;
            }
            case LuaType.Function: l.PushCopy(index); return new LuaInterface.LuaFunction(l.Ref(LuaRegistry.Index));
            case LuaType.Table: l.PushCopy(index); return new LuaTable(l.Ref(LuaRegistry.Index));
            default: return null;
        }
    }

    internal static object[] PopResults(Lua l, int oldTop) {
        object[] results = new object[l.GetTop() - oldTop];
        for (int i = 0; i < results.Length; i++) results[i] = ToObject(l, oldTop + 1 + i);
        l.SetTop(oldTop);
        return results;
    }

    /// <summary>The C# object in a userdata, or the plain value of a number, string or boolean.</summary>
    public static object GetLuaObject(IntPtr L, int index) {
        Lua l = Lua.FromIntPtr(L);
        LuaType t = l.Type(index);
        return t == LuaType.Function || t == LuaType.Table ? null : ToObject(l, index);
    }

    public static object GetVarObject(IntPtr L, int index) { return ToObject(Lua.FromIntPtr(L), index); }

    public static object GetNetObject(IntPtr L, int index, Type type) {
        Lua l = Lua.FromIntPtr(L);
        LuaType t = l.Type(index);
        if (t == LuaType.Nil || t == LuaType.None) return null;
        if (t == LuaType.Number && (type.IsEnum || type.IsPrimitive))
            return type.IsEnum ? Enum.ToObject(type, (long)l.ToNumber(index)) : Convert.ChangeType(l.ToNumber(index), type);
        object o = ToObject(l, index);
        if (type.IsInstanceOfType(o)) return o;
        LuaDLL.luaL_error(L, "bad argument #" + index + " (" + type.Name + " expected, got " + l.TypeName(index) + ")");
        return null;
    }

    public static UnityEngine.Object GetUnityObject(IntPtr L, int index, Type type) {
        return (UnityEngine.Object)GetNetObject(L, index, type);
    }

    /// <summary>The object a method is called on; nil or a destroyed object is an error.</summary>
    public static object GetUnityObjectSelf(IntPtr L, int index, string typeName) {
        object o = GetLuaObject(L, index);
        if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null))
            LuaDLL.luaL_error(L, "trying to invoke a method on a nil or destroyed " + typeName + " object");
        return o;
    }

    public static string GetLuaString(IntPtr L, int index) {
        Lua l = Lua.FromIntPtr(L);
        LuaType t = l.Type(index);
        if (t == LuaType.String || t == LuaType.Number) return l.ToString(index, false);
        if (t == LuaType.Nil || t == LuaType.None) return null;
        object o = ToObject(l, index);
        return o == null ? null : o.ToString();
    }

    public static string GetString(IntPtr L, int index) { return GetLuaString(L, index); }

    public static double GetNumber(IntPtr L, int index) {
        Lua l = Lua.FromIntPtr(L);
        if (!l.IsNumber(index)) LuaDLL.luaL_error(L, "bad argument #" + index + " (number expected, got " + l.TypeName(index) + ")");
        return l.ToNumber(index);
    }

    public static bool GetBoolean(IntPtr L, int index) { return Lua.FromIntPtr(L).ToBoolean(index); }

    public static LuaInterface.LuaFunction GetLuaFunction(IntPtr L, int index) {
        Lua l = Lua.FromIntPtr(L);
        if (l.Type(index) != LuaType.Function) return null;
        l.PushCopy(index);
        return new LuaInterface.LuaFunction(l.Ref(LuaRegistry.Index));
    }

    public static LuaInterface.LuaFunction ToLuaFunction(IntPtr L, int index) { return GetLuaFunction(L, index); }

    public static void CheckArgsCount(IntPtr L, int count) {
        int n = LuaDLL.lua_gettop(L);
        if (n != count) LuaDLL.luaL_error(L, "no overload for method takes '" + n + "' arguments");
    }

    /// <summary>Whether the arguments from begin on have the given types.</summary>
    public static bool CheckTypes(IntPtr L, int begin, params Type[] types) {
        Lua l = Lua.FromIntPtr(L);
        for (int i = 0; i < types.Length; i++) {
            Type type = types[i];
            int index = begin + i;
            LuaType t = l.Type(index);
            bool ok;
            if (type == typeof(string)) ok = t == LuaType.String || t == LuaType.Nil;
            else if (type == typeof(bool)) ok = t == LuaType.Boolean;
            else if (type.IsPrimitive) ok = t == LuaType.Number;
            else if (type.IsArray) ok = t == LuaType.Table || (t == LuaType.UserData && type.IsInstanceOfType(ToObject(l, index)));
            else if (typeof(LuaInterface.LuaFunction).IsAssignableFrom(type)) ok = t == LuaType.Function || t == LuaType.Nil;
            else if (type.IsEnum) ok = t == LuaType.Number || (t == LuaType.UserData && type.IsInstanceOfType(ToObject(l, index)));
            else ok = t == LuaType.Nil || (t == LuaType.UserData && type.IsInstanceOfType(ToObject(l, index)));
            if (!ok) return false;
        }
        return true;
    }

    public static T[] GetArrayObject<T>(IntPtr L, int index) {
        Lua l = Lua.FromIntPtr(L);
        if (l.Type(index) == LuaType.UserData) return (T[])GetNetObject(L, index, typeof(T[]));
        if (l.Type(index) != LuaType.Table) LuaDLL.luaL_error(L, "bad argument #" + index + " (table expected)");
        List<T> list = new List<T>();
        for (int i = 1; ; i++) {
            l.RawGetInteger(index, i);
            if (l.Type(-1) == LuaType.Nil) { l.Pop(1); break; }
            list.Add((T)GetNetObject(L, l.GetTop(), typeof(T)));
            l.Pop(1);
        }
        return list.ToArray();
    }
}
