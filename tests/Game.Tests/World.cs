using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// A fresh player for each test: its own folders, no objects, a new facade, and a log it keeps.
/// </summary>
public class World : IDisposable {
    public readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Log = new List<string>();
    readonly Application.LogCallback keep;
    readonly Dictionary<FieldInfo, object> settings = new Dictionary<FieldInfo, object>();

    public World() {
        foreach (FieldInfo f in typeof(SimpleFramework.AppConst).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (!f.IsLiteral) settings[f] = f.GetValue(null);
        Restart();
        Application.dataPath = Dir("data");
        Application.persistentDataPath = Dir("persistent");
        Application.streamingAssetsPath = Dir("streaming");
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        keep = (text, trace, type) => { lock (Log) Log.Add(text); };
        Application.logMessageReceived += keep;
    }

    /// <summary>A new run of the player on the same folders: no objects, a new facade.</summary>
    public void Restart() {
        PlayerLoop.Reset();
        typeof(Facade).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public string Dir(string name) {
        string d = Path.Combine(Root, name);
        Directory.CreateDirectory(d);
        return d;
    }

    /// <summary>Starts Lua with the wraps bound and runs the given script.</summary>
    public LuaScriptMgr Lua(string script = null) {
        LuaScriptMgr mgr = new LuaScriptMgr();
        Facade.Instance.AddManager("LuaScriptMgr", mgr);
        mgr.Start();
        if (script != null && mgr.lua.DoString(script) == null) throw new Exception("script failed: " + string.Join("\n", Log));
        return mgr;
    }

    public void Frames(int n) { for (int i = 0; i < n; i++) PlayerLoop.RunFrame(1f / SimpleFramework.AppConst.GameFrameRate); }

    /// <summary>Runs frames until done, pausing briefly for threads and sockets; bounded by frames.</summary>
    public bool Until(Func<bool> done, int maxFrames = 1500) {
        for (int i = 0; i < maxFrames; i++) {
            if (done()) return true;
            PlayerLoop.RunFrame(1f / SimpleFramework.AppConst.GameFrameRate);
            Thread.Sleep(4);
        }
        return done();
    }

    public bool Logged(string part) { lock (Log) return Log.Exists(l => l.Contains(part)); }

    /// <summary>A zip whose entries are the given names and contents (strings or bytes).</summary>
    public static byte[] ZipBytes(params object[] nameAndContent) {
        MemoryStream ms = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            for (int i = 0; i < nameAndContent.Length; i += 2) {
                byte[] data = nameAndContent[i + 1] as byte[] ?? System.Text.Encoding.UTF8.GetBytes((string)nameAndContent[i + 1]);
                using (Stream s = zip.CreateEntry((string)nameAndContent[i]).Open()) s.Write(data, 0, data.Length);
            }
        return ms.ToArray();
    }

    /// <summary>Writes a file, making its folder; content is a string or bytes.</summary>
    public static string Put(string file, object content) {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        if (content is byte[]) File.WriteAllBytes(file, (byte[])content); else File.WriteAllText(file, (string)content);
        return file;
    }

    public void Dispose() {
        Application.logMessageReceived -= keep;
        LuaScriptMgr lua = Facade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
        PlayerLoop.Reset();
        if (lua != null) lua.Destroy();
        foreach (KeyValuePair<FieldInfo, object> kv in settings) kv.Key.SetValue(null, kv.Value);
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }
}
