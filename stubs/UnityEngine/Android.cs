// Stand-in for the device (UnityEngine's Android bridge): prints each Java call with its arguments
// and answers the default value, or a new AndroidJavaObject where that type is asked for.
using System;
using System.Linq;

namespace UnityEngine {
    public class AndroidJavaObject : IDisposable {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
            Print("new " + className, args);
        }
        protected AndroidJavaObject(string className, bool quiet) { this.className = className; }

        protected void Print(string call, object[] args) {
            Application.Print("[Android] " + call + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString()).ToArray()) + ")", LogType.Log);
        }
        /// <summary>
        /// Gives default(T), or a new AndroidJavaObject named after the member, instead of the Java
        /// member's result as Unity returns it.
        /// </summary>
        protected T Answer<T>(string member) {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member, true) : default(T);
        }
        public void Call(string methodName, params object[] args) { Print(className + "." + methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Print(className + "." + methodName, args); return Answer<T>(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Print(className + "." + methodName, args); return Answer<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Print(className + "." + methodName, args); }
        public T GetStatic<T>(string fieldName) { Print(className + "." + fieldName, null); return Answer<T>(fieldName); }
        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
