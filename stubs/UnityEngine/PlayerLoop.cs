// Stand-in for the game engine (UnityEngine): the player loop that the host drives frame by frame.
// It calls Awake, Start, Update, LateUpdate, FixedUpdate and OnDestroy by name, whatever their
// access, steps coroutines and asynchronous operations, and destroys objects at the end of a frame.
// As in the engine, an exception in a callback or a coroutine is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class PlayerLoop {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void RunFrame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;
            foreach (Component c in Live()) if (!c.started && c.awoken) { c.started = true; Invoke(c, "Start"); }
            foreach (Component c in Live()) if (c.started) Invoke(c, "Update");
            foreach (AsyncOperation op in operations.ToArray()) op.Tick();
            operations.RemoveAll(op => op.isDone);
            foreach (Coroutine co in coroutines.ToArray()) Step(co);
            foreach (Component c in Live()) if (c.started) Invoke(c, "LateUpdate");
            // FixedUpdate runs once per frame here, after LateUpdate. Unity runs it on a fixed
            // timestep, zero or more times per frame, before Update.
            foreach (Component c in Live()) if (c.started) Invoke(c, "FixedUpdate");
            coroutines.RemoveAll(co => co.done);
            foreach (Object o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
            pendingDestroy.Clear();
        }

        /// <summary>Sends OnApplicationPause or OnApplicationQuit to every live component.</summary>
        public static void Pause(bool paused) { foreach (Component c in Live()) Invoke(c, "OnApplicationPause", paused); }
        public static void Quit() { foreach (Component c in Live()) Invoke(c, "OnApplicationQuit"); }

        /// <summary>Destroys every object and forgets every coroutine: a new run of the player.</summary>
        public static void Reset() {
            foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            coroutines.Clear(); operations.Clear(); pendingDestroy.Clear(); AssetBundle.open.Clear();
            Time.frameCount = 0;
        }

        static IEnumerable<Component> Live() {
            return GameObject.all.ToArray().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.ToArray()).OfType<Behaviour>().Where(c => c.enabled && !c.destroyed);
        }

        internal static void Invoke(Component c, string name, params object[] args) {
            if (c.destroyed) return;
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null && args.Length == 1) m = Find(c.GetType(), name, 0);
            if (m == null) return;
            try {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name, int argc) {
            string key = type.FullName + ":" + name + ":" + argc;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return methods[key] = found;
        }

        internal static void Step(Coroutine co) {
            if (co.done) return;
            if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (!Ready(co.wait)) return;
            co.wait = null;
            while (co.stack.Count > 0) {
                IEnumerator top = co.stack.Peek();
                try {
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                } catch (Exception e) {
                    Debug.LogError(e);
                    break;
                }
                IEnumerator nested = top.Current as IEnumerator;
                if (nested != null) { co.stack.Push(nested); continue; }
                co.wait = top.Current;
                return;
            }
            co.done = true;
        }

        static bool Ready(object wait) {
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            // A WaitForEndOfFrame is treated like any other value here, so the coroutine resumes
            // on the next frame's step. In Unity it resumes at the end of the same frame.
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; protected set; }
        public float progress { get; protected set; }
        public bool allowSceneActivation = true;
        internal AsyncOperation() { PlayerLoop.operations.Add(this); }
        /// <summary>
        /// Every operation finishes on its first tick here, and allowSceneActivation is ignored. In
        /// Unity, with allowSceneActivation false, progress stops at 0.9 and the operation is not
        /// done.
        /// </summary>
        internal virtual void Tick() { progress = 1f; isDone = true; }
    }
}
