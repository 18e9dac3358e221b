// Stand-in for the game engine (UnityEngine): time, screen, application settings that the host
// sets, device information, player preferences kept in a file, and the console log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>Simulated time: each frame of the player loop advances it by its delta.</summary>
    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Nothing here reads timeScale: the loop sets deltaTime and time unscaled. In Unity,
        /// timeScale scales both.
        /// </summary>
        public static float timeScale = 1f;
    }

    public static class Screen {
        public static int width = 1136;
        public static int height = 640;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Application {
        public static string dataPath = Path.GetFullPath("Data");
        public static string persistentDataPath = Path.GetFullPath("Persistent");
        public static string streamingAssetsPath = Path.GetFullPath("StreamingAssets");
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        internal static void Print(string text, LogType type) {
            Console.WriteLine(text);
            // Listeners get the text with its "[Log]"-style prefix and an empty stack trace. Unity
            // passes the bare message and a stack trace.
            logMessageReceived?.Invoke(text, string.Empty, type);
        }
    }

    public static class SystemInfo {
        public static string deviceUniqueIdentifier = Environment.MachineName.ToLowerInvariant() + "-device";
        public static string deviceModel = "Stand-in Device";
    }

    public static class Debug {
        public static void Log(object message) { Application.Print("[Log] " + message, LogType.Log); }
        public static void LogWarning(object message) { Application.Print("[Warning] " + message, LogType.Warning); }
        public static void LogError(object message) { Application.Print("[Error] " + message, LogType.Error); }
    }

    /// <summary>Preferences kept as "key=value" lines in playerprefs.txt under persistentDataPath.</summary>
    public static class PlayerPrefs {
        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, string> Read() {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (System.IO.File.Exists(File))
                foreach (string line in System.IO.File.ReadAllLines(File)) {
                    int i = line.IndexOf('=');
                    if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return d;
        }
        static void Write(string key, string value) {
            Dictionary<string, string> d = Read();
            if (value == null) d.Remove(key); else d[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, d.Select(kv => kv.Key + "=" + kv.Value).ToArray());
        }
        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) {
            string v; int n;
            return Read().TryGetValue(key, out v) && int.TryParse(v, out n) ? n : defaultValue;
        }
        public static void SetInt(string key, int value) { Write(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") {
            string v;
            return Read().TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Write(key, value); }
        public static void DeleteKey(string key) { Write(key, null); }
        /// <summary>
        /// Save does nothing here because each Set and DeleteKey already rewrites the file. Unity
        /// keeps changes in memory until Save or quit.
        /// </summary>
        public static void Save() { }
    }
}
