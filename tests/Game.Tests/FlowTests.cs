/*
 * Runs the startup flow end to end against a local GameServer. Flow builds the server folder and
 * streaming assets, loads the loading scene and records update and network messages. Each test
 * then edits server files, advances frames until Lua reports init, and checks which files landed
 * in the data path and which message codes appeared. The constructor, and Serve when serving, must
 * come before Start, since address.txt and builds.zip are written there. Click presses the confirm
 * dialog's button to accept a download or retry after an error.
 */
using System;
using System.IO;
using System.Linq;
using SimpleFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The loading flow from the start object, against a Server on free ports and folders of its own.</summary>
class Flow : IDisposable {
    public readonly World W = new World();
    public readonly string Www;
    public GameServer Server;
    public Recorder Rec;
    /// <summary>
    /// Tests append relative paths to this without adding a separator.
    /// </summary>
    public string Data { get { return Util.DataPath; } }

    /// <summary>
    /// Writes the server side (platform config, version files and a manifest archive) and the app
    /// side (a local source version and a builds.zip with the Lua logic, a manifest and an empty
    /// engine bundle). A sourceVersion such as '1:inc' is used by tests that expect an increment
    /// package. With serve false no server runs, and address.txt points at the given port, so
    /// requests fail until Serve is called.
    /// </summary>
    public Flow(string sourceVersion = "1", bool serve = true, int port = 0) {
        Www = W.Dir("www");
        World.Put(Path.Combine(Www, "platform/pelnelor_0/config.txt"), ",1,1,1");
        World.Put(Path.Combine(Www, "version.txt"), "1|0");
        World.Put(Path.Combine(Www, "source_version.txt"), "1");
        World.Put(Path.Combine(Www, "Android"), World.ZipBytes("AssetBundleManifest", "engine/enginescene.unity3d:\n"));
        string streaming = Application.streamingAssetsPath;
        World.Put(Path.Combine(streaming, "source_version.txt"), sourceVersion);
        World.Put(Path.Combine(streaming, "builds.zip"), World.ZipBytes(
            "lua/Logic/Network.lua", "Network = {} function Network.OnSocket(id, buf) Network.last = id end",
            "lua/Logic/GameManager.lua", "GameManager = {} SimpleFramework.AppConst.SocketAddress = '127.0.0.1' function GameManager.OnInitOK() GameManager.ok = true end",
            "lua/Logic/UiManager.lua", "UiManager = {}",
            "Android", World.ZipBytes("AssetBundleManifest", "engine/enginescene.unity3d:\n"),
            "engine/enginescene.unity3d", World.ZipBytes()));
        if (serve) Serve(port);
        else World.Put(Path.Combine(streaming, "address.txt"), "http://127.0.0.1:" + port);
    }

    public void Serve(int port = 0) {
        // Port 0 takes a free port. The socket port and URL the server reports are passed to the
        // app through AppConst and address.txt.
        Server = new GameServer(Www, port, 0);
        AppConst.SocketPort = Server.SocketPort;
        World.Put(Path.Combine(Application.streamingAssetsPath, "address.txt"), Server.Url);
    }

    public Flow Start() {
        Scenes.Register();
        // Listening starts before the scene loads so that the earliest messages are caught.
        Rec = Recorder.Listen("UpdateMessage", "NetworkClosed", "NetworkNoWifi", "UpdateAndroidGameVersion", "UpdateGameVerisonByUrl", "downloadapk");
        SceneManager.LoadScene("LoadingScene");
        return this;
    }

    public object Lua(string path) {
        LuaScriptMgr lua = LuaScriptMgr.Instance;
        // Returns null while there is no LuaScriptMgr instance, instead of throwing.
        return lua == null ? null : lua.lua[path];
    }

    /// <summary>
    /// Advances frames until GameManager.ok is true, returning whatever Until returns.
    /// </summary>
    public bool Inited() { return W.Until(() => Equals(Lua("GameManager.ok"), true)); }

    /// <summary>
    /// Message codes in first-seen order with duplicates dropped. 14 is the length of
    /// 'UpdateMessage:'.
    /// </summary>
    public string[] Messages() { return Rec.Seen.Where(m => m.StartsWith("UpdateMessage:")).Select(m => m.Substring(14)).Distinct().ToArray(); }

    public void Click() {
        GameObject button = GameObject.Find("ConfirmDialog/confirmBtn");
        Assert.NotNull(button);
        button.SendMessage("OnClick");
    }

    /// <summary>
    /// Disposes the World first, then the server if one was started.
    /// </summary>
    public void Dispose() {
        W.Dispose();
        if (Server != null) Server.Dispose();
    }
}

public class FlowTests {
    [Fact]
    public void J01_first_start_extracts_loads_Lua_and_the_engine_scene_then_connects() {
        using (Flow f = new Flow().Start()) {
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
            // The first start shows '1' among its codes, and builds.zip is gone from the data path
            // once its Lua files are extracted.
            Assert.Equal(new[] { "2", "1", "3", "8", "5" }, f.Messages());
            Assert.True(File.Exists(f.Data + "lua/Logic/Network.lua"));
            Assert.False(File.Exists(f.Data + AppConst.buildsZipFile));
            Assert.NotNull(GameObject.FindObjectOfType<UIRoot>());
            Assert.True(f.W.Until(() => f.Lua("Network.last") != null), "no socket event: " + string.Join("\n", f.W.Log));
            // The socket event reaches Lua with id 101.
            Assert.Equal(101.0, Convert.ToDouble(f.Lua("Network.last")));

            f.W.Restart();
            f.Start();
            Assert.True(f.Inited(), "second start: " + string.Join("\n", f.W.Log));
            // A second start over the same folders shows the same codes without '1'.
            Assert.Equal(new[] { "2", "3", "8", "5" }, f.Messages());
        }
    }

    [Fact]
    public void J02_hot_update_asks_first_for_1MB_then_downloads_the_changed_files() {
        // Server version 2|5 and a changed Lua file listed at 2000000 bytes make the flow ask
        // first, with NetworkNoWifi code 16. Nothing is written until Click. Then the Lua file and
        // the story sound are fetched, and both local version files take the server's contents.
        using (Flow f = new Flow()) {
            World.Put(f.Data + AppConst.storySoundVersion, "0");
            World.Put(Path.Combine(f.Www, "version.txt"), "2|5");
            World.Put(Path.Combine(f.Www, "source_version.txt"), "2,lua/Logic/Extra.lua:m2:2000000");
            World.Put(Path.Combine(f.Www, "lua/Logic/Extra.lua"), "Extra = 2");
            World.Put(Path.Combine(f.Www, "storysound_version.txt"), "5,sound/story/a.mp3:s5:10");
            World.Put(Path.Combine(f.Www, "sound/story/a.mp3"), "voice");
            f.Start();
            Assert.True(f.W.Until(() => f.Rec.Seen.Any(m => m.StartsWith("NetworkNoWifi:16,"))));
            f.W.Frames(10);
            Assert.False(File.Exists(f.Data + "lua/Logic/Extra.lua"));
            f.Click();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
            Assert.Equal("Extra = 2", File.ReadAllText(f.Data + "lua/Logic/Extra.lua"));
            Assert.Equal("voice", File.ReadAllText(f.Data + "sound/story/a.mp3"));
            Assert.Equal("2,lua/Logic/Extra.lua:m2:2000000", File.ReadAllText(f.Data + AppConst.sourceVersion));
            Assert.Equal("5,sound/story/a.mp3:s5:10", File.ReadAllText(f.Data + AppConst.storySoundVersion));
            Assert.True(File.Exists(f.Data + "Android"));
            Assert.Contains("4", f.Messages());
        }
    }

    [Fact]
    public void J03_extension_resources_download_changed_images_that_loaders_then_prefer() {
        // HasExternalResource plus a fifth config field of 3 makes the flow fetch the hero image
        // list. LoadTextureAsset then returns the downloaded Hero1.png bytes.
        using (Flow f = new Flow()) {
            AppConst.HasExternalResource = true;
            World.Put(Path.Combine(f.Www, "platform/pelnelor_0/config.txt"), ",1,1,1,3");
            World.Put(Path.Combine(f.Www, "platform/pelnelor_0/heroimg_version.txt"), "3,Hero1.png:h1:5");
            World.Put(Path.Combine(f.Www, "platform/pelnelor_0/Hero1.png"), "image");
            f.Start();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
            Assert.Equal("image", File.ReadAllText(f.Data + "Hero1.png"));
            Assert.Equal("3,Hero1.png:h1:5", File.ReadAllText(f.Data + AppConst.heroImgVersion));
            LuaBehaviour panel = new GameObject("Panel").AddComponent<LuaBehaviour>();
            Texture image = panel.LoadTextureAsset("hero1", "Hero1");
            Assert.Equal("image", System.Text.Encoding.UTF8.GetString(image.bytes));
        }
    }

    [Fact]
    public void J04_new_app_version_on_Android_downloads_the_package_and_installs_it() {
        // The config's first field is the package URL and its second is app version 1.10. Against
        // 1.9 this counts as newer, so versions are not compared as decimals. The result is
        // UpdateAndroidGameVersion 18,0, and after Click the 3000-byte package is saved and its
        // install intent logged.
        using (Flow f = new Flow()) {
            World.Put(Path.Combine(f.Www, "game.apk"), new string('a', 3000));
            World.Put(Path.Combine(f.Www, "platform/pelnelor_0/config.txt"), f.Server.Url + "/game.apk,1.10,1,1");
            AppConst.AppVersion = "1.9";
            f.Start();
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("UpdateAndroidGameVersion:18,0")));
            f.Click();
            Assert.True(f.W.Until(() => f.W.Logged("startActivity(android.content.Intent)")), string.Join("\n", f.W.Log));
            Assert.Contains(f.Rec.Seen, m => m.StartsWith("downloadapk:15,"));
            Assert.Equal(3000, new FileInfo(f.Data + "pelnelor_temp.apk").Length);
            Assert.True(f.W.Logged("setDataAndType"));
        }
    }

    [Fact]
    public void New_app_version_elsewhere_or_without_an_apk_opens_the_URL() {
        // On iPhone the flow offers the store URL with code 20, and Click opens it.
        using (Flow f = new Flow()) {
            Application.platform = RuntimePlatform.IPhonePlayer;
            World.Put(Path.Combine(f.Www, "platform/pelnelor_0/config.txt"), "http://127.0.0.1:1/store,2,1,1");
            f.Start();
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("UpdateGameVerisonByUrl:20")));
            f.Click();
            Assert.True(f.W.Logged("OpenURL http://127.0.0.1:1/store"));
        }
    }

    [Fact]
    public void J05_increment_package_is_downloaded_and_unpacked_before_going_on() {
        // A local version of '1:inc' makes the flow download resAll, report 25 and download
        // progress with code 23, unpack it, delete the archive and save the version.
        using (Flow f = new Flow("1:inc")) {
            World.Put(Path.Combine(f.Www, AppConst.resAllZipFile), World.ZipBytes("lua/Logic/Inc.lua", "Inc = 1", "config/a.txt", "a"));
            f.Start();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
            Assert.Equal("Inc = 1", File.ReadAllText(f.Data + "lua/Logic/Inc.lua"));
            Assert.Contains("25", f.Messages());
            Assert.Contains(f.Rec.Seen, m => m.StartsWith("downloadapk:23,"));
            Assert.False(File.Exists(f.Data + AppConst.resAllZipFile));
            Assert.Equal("1:inc", File.ReadAllText(f.Data + AppConst.sourceVersion));
        }
    }

    [Fact]
    public void J06_unreachable_server_shows_message_10_and_confirm_retries() {
        int port;
        // Opens and disposes a server only to learn a free port that nothing then listens on.
        using (GameServer probe = new GameServer(Path.GetTempPath(), 0, 0)) port = probe.HttpPort;
        using (Flow f = new Flow(serve: false, port: port).Start()) {
            // The unreachable server yields NetworkClosed 10,3 with the dialog open. Serving on
            // that port and clicking retries through to init.
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("NetworkClosed:10,3")));
            Assert.True(GameObject.Find("ConfirmDialog").activeSelf);
            f.Serve(port);
            f.Click();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
            Assert.False(GameObject.Find("ConfirmDialog/confirmBtn"));
        }
        using (Flow f = new Flow("1:inc")) {
            World.Put(Path.Combine(f.Www, AppConst.resAllZipFile), World.ZipBytes("lua/Logic/Inc.lua", "Inc = 1"));
            f.Start();
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("UpdateMessage:1")));
            // Losing reachability during the increment download yields 10,4. Restoring it and
            // clicking resumes the download.
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("NetworkClosed:10,4")));
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            f.Click();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
            Assert.Equal("Inc = 1", File.ReadAllText(f.Data + "lua/Logic/Inc.lua"));
            Assert.Contains("25", f.Messages());
        }
        using (Flow f = new Flow()) {
            World.Put(Path.Combine(f.Www, "version.txt"), "2|0");
            World.Put(Path.Combine(f.Www, "source_version.txt"), "2");
            // Hiding the server manifest during an update yields 11,2. Restoring it and clicking
            // retries.
            File.Move(Path.Combine(f.Www, "Android"), Path.Combine(f.Www, "Android.moved"));
            f.Start();
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("NetworkClosed:11,2")), string.Join("\n", f.W.Log));
            File.Move(Path.Combine(f.Www, "Android.moved"), Path.Combine(f.Www, "Android"));
            f.Click();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
        }
    }

    [Fact]
    public void Missing_platform_config_shows_message_11_and_confirm_fetches_it_again() {
        using (Flow f = new Flow()) {
            File.Delete(Path.Combine(f.Www, "platform/pelnelor_0/config.txt"));
            f.Start();
            // A missing platform config yields 11,1, and clicking after restoring it fetches the
            // config again.
            Assert.True(f.W.Until(() => f.Rec.Seen.Contains("NetworkClosed:11,1")));
            World.Put(Path.Combine(f.Www, "platform/pelnelor_0/config.txt"), ",1,1,1");
            f.Click();
            Assert.True(f.Inited(), string.Join("\n", f.W.Log));
        }
    }

    [Fact]
    public void J07_restart_reloads_the_loading_scene_and_removes_every_manager() {
        using (Flow f = new Flow().Start()) {
            Assert.True(f.Inited());
            SimpleFramework.Manager.ResourceManager res = Facade.Instance.GetManager<SimpleFramework.Manager.ResourceManager>("ResourceManager");
            GameObject managers = res.gameObject;
            LuaScriptMgr lua = Facade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
            // Destroys the managers' GameObject, replaces LuaScriptMgr and drops PanelManager from
            // the Facade. The loading scene then runs the flow to init again.
            res.StartLoadLoadingScene();
            // Unity's overloaded == makes a destroyed GameObject compare equal to null.
            Assert.True(f.W.Until(() => managers == null));
            Assert.NotSame(lua, LuaScriptMgr.Instance);
            Assert.Null(Facade.Instance.GetManager<SimpleFramework.Manager.PanelManager>("PanelManager"));
            Assert.NotNull(GameObject.FindObjectOfType<Game.LoadingScene>());
            Assert.True(f.Inited());
        }
    }
}
