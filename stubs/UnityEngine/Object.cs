// Stand-in for the game engine (UnityEngine): objects, game objects, components and transforms,
// with the engine's rules for destroyed objects, hierarchy lookups and copying. No drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Copies made this way are shallow member-by-member copies; Unity instead clones a
    /// non-GameObject, non-Component object through its serializer.
    /// </summary>
    public class Object {
        internal bool destroyed;
        string objName;
        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b) {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original) {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go != null) return go.Clone(null);
            Component c = original as Component;
            if (c != null) return c.gameObject.Clone(null).GetComponent(c.GetType());
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object obj) {
            if (obj != null) PlayerLoop.pendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null) go.DestroyNow();
            else if (c != null) c.DestroyNow();
            else obj.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) {
            foreach (GameObject go in GameObject.all.ToArray()) {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) return go;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, isAsset;
        bool active = true;
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset) {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            if (!asset) all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            // Turning an object off sends no OnDisable here, and turning it on sends OnEnable even
            // to disabled Behaviours. Unity calls OnDisable on deactivation and skips disabled
            // Behaviours.
            if (activeInHierarchy) foreach (Component c in GetComponentsInChildren<Component>()) { c.TryAwake(); PlayerLoop.Invoke(c, "OnEnable"); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (activeInHierarchy) { c.TryAwake(); PlayerLoop.Invoke(c, "OnEnable"); }
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type) {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found, bool includeInactive) {
            if (!includeInactive && !go.activeSelf) return;
            foreach (Component c in go.components.ToArray()) if (!c.destroyed && c is T) found.Add((T)(object)c);
            foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, found, includeInactive);
        }

        /// <summary>Calls the named method on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null) {
            // When no component has the method, nothing happens here. Unity's default SendMessage
            // logs an error that the message has no receiver.
            foreach (Component c in components.ToArray())
                if (!c.destroyed) PlayerLoop.Invoke(c, methodName, value == null ? new object[0] : new[] { value });
        }

        /// <summary>Finds an active object by name, or by a path of names ending at it ("/a/b" from a root).</summary>
        public static GameObject Find(string name) {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in all.ToArray()) {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        internal GameObject Clone(Transform parent) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(this, map);
            copy.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map) {
                Component from = kv.Key as Component;
                if (from == null || from is Transform) continue;
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object v = f.GetValue(from);
                        Object uo = v as Object;
                        f.SetValue(kv.Value, uo != null && map.ContainsKey(uo) ? map[uo] : v);
                    }
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            // Active copies get only Awake here. Unity also calls OnEnable on them during
            // Instantiate.
            if (copy.activeInHierarchy) foreach (Component c in copy.GetComponentsInChildren<Component>()) c.TryAwake();
            return copy;
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
            GameObject go = new GameObject(src.name);
            go.active = src.active;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components) {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(go);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children) {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        internal void DestroyNow() {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
            destroyed = transform.destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            all.Remove(this);
        }
    }

    public class Component : Object {
        GameObject owner;
        internal bool awoken, started;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        /// <summary>
        /// The tag here is a separate field on each component. In Unity a component's tag is its
        /// GameObject's tag, shared by all its components.
        /// </summary>
        public string tag = "Untagged";
        internal void Attach(GameObject go) { owner = go; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }

        internal void TryAwake() {
            if (awoken || destroyed) return;
            awoken = true;
            PlayerLoop.Invoke(this, "Awake");
        }
        internal void DestroyNow() {
            if (destroyed) return;
            if (this is Transform && !owner.destroyed) { owner.DestroyNow(); return; }
            // No OnDisable is sent before OnDestroy here. Unity calls OnDisable first on an
            // enabled Behaviour of an active object.
            if (awoken) PlayerLoop.Invoke(this, "OnDestroy");
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// This is a plain field here, so changing it calls neither OnEnable nor OnDisable. Unity's
        /// enabled setter calls them.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction {
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal MonoBehaviour owner;
        internal object wait;
        internal bool done;
    }
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            PlayerLoop.coroutines.Add(co);
            // On an inactive object the coroutine is simply marked done here. Unity refuses to
            // start it and logs an error.
            PlayerLoop.Step(co);
            return co;
        }
        public void StopAllCoroutines() {
            foreach (Coroutine co in PlayerLoop.coroutines) if (co.owner == this) co.done = true;
        }
    }

    public class Transform : Component, System.Collections.IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 pos = position;
            if (parentT != null) parentT.children.Remove(this);
            // There is no check against making a transform its own parent or ancestor here. Unity
            // rejects that.
            parentT = p;
            if (p != null) p.children.Add(this);
            // Only the world position is kept here. Unity's worldPositionStays also keeps the
            // world rotation and scale.
            if (worldPositionStays) position = pos;
        }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public System.Collections.IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>Finds a child by name, or by a path such as "a/b/c", active or not.</summary>
        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Quaternion rotation {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 position {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
            set {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale;
                Vector3 v = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>Rotates about axis through point by angle degrees, turning the object with it.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
