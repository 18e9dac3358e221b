// Stand-in for the Lua runtime plug-in (LuaInterface): the Lua state with its dotted-name indexer,
// and references to Lua functions and tables held from C#.
using System;
using System.Collections.Generic;
using KeraLua;
using UnityEngine;

namespace LuaInterface {
    public class LuaState {
        public readonly Lua lua;
        public IntPtr L { get { return lua.Handle; } }

        public LuaState() { lua = new Lua(true); }

        /// <summary>Reads or writes a value by a dotted path such as "Network.OnSocket".</summary>
        public object this[string fullPath] {
            get {
                int top = lua.GetTop();
                object value = PushPath(fullPath) ? LuaScriptMgr.ToObject(lua, -1) : null;
                lua.SetTop(top);
                return value;
            }
            set {
                int top = lua.GetTop();
                int dot = fullPath.LastIndexOf('.');
                if (dot < 0) lua.PushGlobalTable();
                if (dot < 0 || PushPath(fullPath.Substring(0, dot))) {
                    if (lua.Type(-1) == LuaType.Table) {
                        LuaScriptMgr.Push(L, value);
                        lua.SetField(-2, fullPath.Substring(dot + 1));
                    }
                }
                lua.SetTop(top);
            }
        }

        /// <summary>Pushes the value at the path; false, with nothing useful pushed, when a part is missing.</summary>
        internal bool PushPath(string fullPath) {
            lua.PushGlobalTable();
            foreach (string part in fullPath.Split('.')) {
                if (lua.Type(-1) != LuaType.Table && lua.Type(-1) != LuaType.UserData) return false;
                lua.GetField(-1, part);
                lua.Remove(-2);
            }
            return true;
        }

        public object[] DoString(string chunk, string name = "chunk") {
            return Run(lua.LoadString(chunk, name), name);
        }

        /// <summary>Runs a source file; byte-code is refused.</summary>
        public object[] DoFile(string path) {
            return Run(lua.LoadFile(path, "t"), path);
        }

        object[] Run(LuaStatus loaded, string name) {
            int top = lua.GetTop() - 1;
            if (loaded != LuaStatus.OK || lua.PCall(0, -1, 0) != LuaStatus.OK) {
                Debug.LogError("Lua error in " + name + ": " + lua.ToString(-1, false));
                lua.SetTop(top);
                return null;
            }
            return LuaScriptMgr.PopResults(lua, top);
        }

        public LuaFunction GetFunction(string fullPath) {
            int top = lua.GetTop();
            LuaFunction f = PushPath(fullPath) && lua.Type(-1) == LuaType.Function ? new LuaFunction(lua.Ref(LuaRegistry.Index)) : null;
            lua.SetTop(top);
            return f;
        }

        public void Close() { lua.Close(); }
    }

    /// <summary>A Lua value kept in the registry so that C# can hold it.</summary>
    public class LuaBase : IDisposable {
        internal int reference;
        internal LuaBase(int reference) { this.reference = reference; }
        internal void PushSelf(Lua lua) { lua.RawGetInteger(LuaRegistry.Index, reference); }
        /// <summary>The open Lua state while this reference holds a value, else null.</summary>
        Lua Live {
            get {
                LuaScriptMgr mgr = LuaScriptMgr.Instance;
                return reference > 0 && mgr != null && !mgr.closed ? mgr.lua.lua : null;
            }
        }
        public void Dispose() {
            Lua lua = Live;
            if (lua != null) lua.Unref(LuaRegistry.Index, reference);
            reference = 0;
        }
        /// <summary>Two references to the same Lua value are equal, as in the Lua runtime.</summary>
        public override bool Equals(object obj) {
            LuaBase other = obj as LuaBase;
            Lua lua = Live;
            if (other == null || lua == null || other.Live == null) return ReferenceEquals(this, obj);
            PushSelf(lua);
            other.PushSelf(lua);
            bool same = lua.RawEqual(-1, -2);
            lua.Pop(2);
            return same;
        }
        public override int GetHashCode() {
            Lua lua = Live;
            if (lua == null) return base.GetHashCode();
            PushSelf(lua);
            int hash = lua.ToPointer(-1).GetHashCode();
            lua.Pop(1);
            return hash;
        }
    }

    public class LuaTable : LuaBase {
        internal LuaTable(int reference) : base(reference) { }
    }

    public class LuaFunction : LuaBase {
        internal LuaFunction(int reference) : base(reference) { }
        static Lua Main { get { return LuaScriptMgr.Instance.lua.lua; } }

        /// <summary>Calls the function; an error is logged and gives null.</summary>
        public object[] Call(params object[] args) {
            Lua lua = Main;
            int top = BeginPCall();
            foreach (object a in args ?? new object[0]) LuaScriptMgr.Push(lua.Handle, a);
            if (!PCall(top, args == null ? 0 : args.Length)) return null;
            return LuaScriptMgr.PopResults(lua, top);
        }

        /// <summary>Pushes the function and returns the old top for PCall and EndPCall.</summary>
        public int BeginPCall() {
            int top = Main.GetTop();
            PushSelf(Main);
            return top;
        }

        public bool PCall(int oldTop, int args) {
            if (Main.PCall(args, -1, 0) == LuaStatus.OK) return true;
            Debug.LogError("Lua error: " + Main.ToString(-1, false));
            Main.SetTop(oldTop);
            return false;
        }

        public void EndPCall(int oldTop) { Main.SetTop(oldTop); }
    }
}
