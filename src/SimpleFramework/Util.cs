using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SimpleFramework {
    public enum UserPlatformType {
        pelnelor,
        quick,
    }

    public enum LanguageType {
        cn,
        tw,
    }

    public class Util {
        /// <summary>
        /// The writable data folder under the persistent data path, ending in "/".
        /// </summary>
        public static string DataPath {
            get { return Application.persistentDataPath + "/" + AppConst.AppName.ToLower() + "/"; }
        }

        /// <summary>
        /// The content shipped inside the app.
        /// </summary>
        public static string AppContentPath() {
            return Application.streamingAssetsPath + "/";
        }

        public static void Log(string str) {
            Debug.Log(str);
        }

        public static void LogWarning(string str) {
            Debug.LogWarning(str);
        }

        public static void LogError(string str) {
            Debug.LogError(str);
        }

        public static string GetKey(string key) {
            return AppConst.AppPrefix + key;
        }

        public static bool HasKey(string key) {
            return PlayerPrefs.HasKey(key);
        }

        public static int GetInt(string key) {
            return PlayerPrefs.GetInt(key);
        }

        public static bool NetAvailable {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public static bool IsWifi {
            get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void DeleteFileFromPath(string path) {
            if (File.Exists(path)) File.Delete(path);
        }

        public static string GetFileText(string path) {
            return File.ReadAllText(path);
        }

        public static bool IsExistFileFromLocal(string path) {
            return File.Exists(path);
        }

        public static bool IsNumber(string str) {
            return Regex.IsMatch(str, "^[0-9]+$");
        }

        public static long CurrentTimeMillis() {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        public static void ClearMemory() {
            GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// A sound switch is on unless the player turned it off (kept as 0 under its key).
        /// </summary>
        public static bool GetMusicSwitchStatus(string key) {
            return PlayerPrefs.GetInt(GetKey(key), 1) != 0;
        }

        /// <summary>
        /// Fits the root to the screen: a screen narrower than the design fits its width,
        /// otherwise its height.
        /// </summary>
        public static void AdaptiveUI(UIRoot root, int width, int height) {
            if (root == null) return;
            bool narrower = Screen.width * height < width * Screen.height;
            root.fitWidth = narrower;
            root.fitHeight = !narrower;
            root.manualWidth = width;
            root.manualHeight = height;
        }

        /// <summary>
        /// Calls the Lua function module.func with args and returns its results, or null when Lua
        /// has not started.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args) {
            LuaScriptMgr luaMgr = Facade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
            if (luaMgr == null) return null;
            return luaMgr.CallLuaFunction(module + "." + func, args);
        }
    }

    public class LuaHelper {
        public static cn.sharesdk.unity3d.ShareSDK GetShareManager() {
            return Facade.Instance.GetManager<cn.sharesdk.unity3d.ShareSDK>("ShareSDK");
        }

        public static Manager.TimerManager GetTimerManager() {
            return Facade.Instance.GetManager<Manager.TimerManager>("TimeManager");
        }
    }
}
