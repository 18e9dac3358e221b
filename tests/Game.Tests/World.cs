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

    public World() {
        PlayerLoop.Reset();
        typeof(Facade).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.dataPath = Dir("data");
        Application.persistentDataPath = Dir("persistent");
        Application.streamingAssetsPath = Dir("streaming");
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        keep = (text, trace, type) => { lock (Log) Log.Add(text); };
        Application.logMessageReceived += keep;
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
        if (script != null) Assert(mgr.lua.DoString(script) != null, "script failed: " + string.Join("\n", Log));
        return mgr;
    }

    public static void Assert(bool ok, string message) { if (!ok) throw new Exception(message); }

    public void Frames(int n) { for (int i = 0; i < n; i++) PlayerLoop.RunFrame(1f / 30f); }

    /// <summary>Runs frames until done, pausing briefly for threads and sockets; bounded by frames.</summary>
    public bool Until(Func<bool> done, int maxFrames = 1500) {
        for (int i = 0; i < maxFrames; i++) {
            if (done()) return true;
            PlayerLoop.RunFrame(1f / 30f);
            Thread.Sleep(4);
        }
        return done();
    }

    public bool Logged(string part) { lock (Log) return Log.Exists(l => l.Contains(part)); }

    /// <summary>Writes a zip whose entries are the given names and texts.</summary>
    public static void Zip(string file, params string[] nameAndText) {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
            for (int i = 0; i < nameAndText.Length; i += 2)
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(nameAndText[i]).Open())) w.Write(nameAndText[i + 1]);
    }

    public void Dispose() {
        Application.logMessageReceived -= keep;
        LuaScriptMgr lua = Facade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
        PlayerLoop.Reset();
        if (lua != null) lua.Destroy();
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }
}
