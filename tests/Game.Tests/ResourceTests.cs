/*
 * Writes zip-based bundle files under Util.DataPath and plain files under
 * Application.dataPath/Resources, then drives ResourceManager, LuaBehaviour, PanelManager and
 * MusicManager against them. The Resources helper builds the fixture most tests share: a platform
 * manifest in which a.unity3d depends on b.unity3d and a ui variant, a config bundle, and
 * Resources files for fallbacks. The tests cover dependency and variant loading, bundle caching
 * and unloading, sync and async loads that answer Lua callbacks, and event binding on a
 * LuaBehaviour. They also cover prefab creation with its failure logs and sound playback gated by
 * PlayerPrefs switches.
 */
using System.IO;
using System.Reflection;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using Xunit;

public class ResourceTests {
    /// <summary>Bundles in the data folder, with the platform manifest; a.unity3d needs b and a ui variant.</summary>
    static ResourceManager Resources(World w) {
        string data = Util.DataPath;
        // The manifest file is named after the platform, Android here, and lists each bundle with
        // its dependencies after the colon.
        World.Put(data + "Android", World.ZipBytes("AssetBundleManifest",
            "a.unity3d: b.unity3d ui.sd.unity3d\nb.unity3d:\nui.sd.unity3d:\nui.hd.unity3d:\n"));
        World.Put(data + "a.unity3d", World.ZipBytes("Hero.prefab", "", "voice.mp3", "mp3", "tex.png", "png"));
        World.Put(data + "config/game.unity3d", World.ZipBytes("cfg.txt", "level=3"));
        World.Put(Path.Combine(Application.dataPath, "Resources/story/voice.mp3"), "mp3");
        World.Put(data + "b.unity3d", World.ZipBytes("b.txt", "b"));
        World.Put(data + "ui.sd.unity3d", World.ZipBytes("sd.txt", "sd"));
        World.Put(data + "ui.hd.unity3d", World.ZipBytes("hd.txt", "hd"));
        World.Put(Path.Combine(Application.dataPath, "Resources/config/local.txt"), "local=1");
        World.Put(Path.Combine(Application.dataPath, "Resources/music/bg/main.mp3"), "mp3");
        ResourceManager res = Facade.Instance.AddManager<ResourceManager>("ResourceManager");
        res.Initialize();
        return res;
    }

    [Fact]
    public void J10_bundles_load_dependencies_and_variants_first_cache_and_fall_back_to_Resources() {
        using (World w = new World())
        using (GameServer server = new GameServer(w.Dir("www"), 0, 0)) {
            ResourceManager res = Resources(w);
            // With variants ordered hd then sd, the ui dependency of a resolves to ui.hd.unity3d;
            // the asserts below expect hd loaded and sd not.
            typeof(ResourceManager).GetField("m_Variants", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(res, new[] { "hd", "sd" });
            // Asking for A also loads b.unity3d and the ui variant, and a later request for a
            // returns the same cached bundle.
            AssetBundle a = res.GetAssetBundle("A");
            Assert.NotNull(res.ExistAssetBundle("b.unity3d"));
            Assert.NotNull(res.ExistAssetBundle("ui.hd.unity3d"));
            Assert.Null(res.ExistAssetBundle("ui.sd.unity3d"));
            Assert.Same(a, res.GetAssetBundle("a"));
            // The config is read from config/game both before and after that bundle is fetched
            // directly, and the fetched bundle still serves the asset afterwards.
            Assert.Equal("level=3", res.LoadResourceConfig("config/game", "cfg"));
            AssetBundle config = res.GetAssetBundle("config/game");
            Assert.Equal("level=3", res.LoadResourceConfig("config/game", "cfg"));
            Assert.Equal("level=3", config.LoadAsset<TextAsset>("cfg").text);
            // With no config/local bundle the loader falls back to Resources/config/local.txt.
            // With neither it returns an empty string.
            Assert.Equal("local=1", res.LoadResourceConfig("config/local", "local"));
            Assert.Equal("", res.LoadResourceConfig("config/none", "none"));
            // Music loads from bundle a or, for music/bg/main, from Resources.
            Assert.NotNull(res.LoadResourceMusic("a", "voice"));
            Assert.NotNull(res.LoadResourceMusic("music/bg/main", "main"));
            GameObject hero = res.LoadResourcePrefab("a", "Hero");
            Assert.Equal("Hero", hero.name);

            LuaScriptMgr lua = w.Lua("function Got(go) Result = go end");
            // The async load answers Lua with an instantiated clone after two frames, and bundle a
            // stays cached.
            res.LoadResourcePrefabAsync("a", "Hero", lua.lua.GetFunction("Got"), null);
            w.Frames(2);
            Assert.Equal("Hero(Clone)", ((GameObject)lua.lua["Result"]).name);
            Assert.Same(a, res.ExistAssetBundle("a.unity3d"));

            GameObject prefab = a.LoadAsset<GameObject>("Hero");
            // Clearing A unloads the bundle along with the prefab loaded from it. Unity's
            // overloaded == reports the destroyed object as null, which Assert.Null would not see.
            res.ClearAssetBundleWithName("A");
            Assert.Null(res.ExistAssetBundle("a.unity3d"));
            Assert.True(prefab == null);

            World.Put(Path.Combine(w.Dir("www"), "big.bin"), new byte[12345]);
            // GetDownloadFileLength asks the local server for a file's size and gives 0 for a file
            // it does not have.
            Assert.Equal(12345, res.GetDownloadFileLength(server.Url + "/big.bin"));
            Assert.Equal(0, res.GetDownloadFileLength(server.Url + "/none.bin"));
        }
    }

    [Fact]
    public void Async_prefab_load_reads_a_bundle_once_and_caches_it_for_sync_loads() {
        using (World w = new World()) {
            ResourceManager res = Resources(w);
            LuaScriptMgr lua = w.Lua("n = 0 function Got(go) n = n + 1 end");
            res.LoadResourcePrefabAsync("a", "Hero", lua.lua.GetFunction("Got"), null);
            // After three frames the first load has finished and cached a.unity3d. The second
            // request therefore calls Got at once, without further frames, making n 2.
            w.Frames(3);
            AssetBundle cached = res.ExistAssetBundle("a.unity3d");
            Assert.NotNull(cached);
            res.LoadResourcePrefabAsync("a", "Hero", lua.lua.GetFunction("Got"), null);
            Assert.Equal(2.0, lua.lua["n"]);
            Assert.Same(cached, res.GetAssetBundle("a"));
        }
    }

    static void StartLua(World w, string script) {
        w.Lua(script);
        // Sets LuaBehaviour's private static initialize field to true through reflection once the
        // script has loaded, before any LuaBehaviour is added.
        typeof(LuaBehaviour).GetField("initialize", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
    }

    [Fact]
    public void J12_LuaBehaviour_calls_its_module_loads_and_caches_assets_and_binds_events() {
        using (World w = new World()) {
            ResourceManager res = Resources(w);
            World.Put(Path.Combine(Application.dataPath, "Resources/tex/local.png"), "png");
            World.Put(Path.Combine(Application.dataPath, "Resources/anim/role.controller"), "c");
            World.Put(Path.Combine(Application.dataPath, "Resources/mat/glow.mat"), "m");
            World.Put(Util.DataPath + "icons.unity3d", World.ZipBytes("icon.png", "png"));
            StartLua(w, @"Panel = {} log = '' icons = 0
                function Panel.Icon(t) if t then icons = icons + 1 end end
                function Panel.Awake(go) Panel.awake = go end
                function Panel.Start() Panel.started = Panel.gameObject end
                function Panel.Click(go) log = log .. 'click ' end
                function Panel.Touch(go, down) log = log .. 'touch ' .. tostring(down) .. ' ' end
                function Panel.Hover(go, over) log = log .. 'hover ' .. tostring(over) .. ' ' end
                function Panel.Drag(go, delta) log = log .. 'drag ' end
                function Panel.Stopped(sv) log = log .. 'stopped ' end
                function Panel.Tex(t) Panel.tex = t end
                GameManager = {} function GameManager.PlayClickSound(path) log = log .. 'sound ' .. tostring(path) .. ' ' end");
            LuaScriptMgr lua = LuaScriptMgr.Instance;
            // The object is named Panel, the Lua table whose Awake receives the object and whose
            // Start sees Panel.gameObject set to it after one frame.
            GameObject go = new GameObject("Panel");
            LuaBehaviour panel = go.AddComponent<LuaBehaviour>();
            w.Frames(1);
            Assert.Same(go, lua.lua["Panel.awake"]);
            Assert.Same(go, lua.lua["Panel.started"]);

            Texture t = panel.LoadTextureAsset("A", "tex");
            // A second request for the same bundle and texture name returns the same Texture, and
            // tex/local falls back to Resources.
            Assert.Same(t, panel.LoadTextureAsset("A", "tex"));
            Texture local = panel.LoadTextureAsset("tex/local", "local");
            Assert.NotNull(local);
            Assert.NotNull(panel.LoadResourceController("anim/role", "role"));
            Assert.NotNull(panel.LoadResourceMatarial("mat/glow", "glow"));
            Assert.Equal("Hero", panel.LoadResourcePrefab("a", "Hero").name);
            // The async texture load answers Lua with the same texture already loaded
            // synchronously.
            panel.LoadTextureAsync("tex/local", "local", lua.lua.GetFunction("Panel.Tex"), null);
            w.Frames(2);
            Assert.Same(local, lua.lua["Panel.tex"]);
            panel.LoadTextureAsync("icons", "icon", lua.lua.GetFunction("Panel.Icon"), null);
            // Two async requests made before icons.unity3d is loaded both call Panel.Icon, so
            // icons reaches 2.
            panel.LoadTextureAsync("icons", "icon", lua.lua.GetFunction("Panel.Icon"), null);
            w.Frames(3);
            Assert.Equal(2.0, lua.lua["icons"]);

            GameObject button = new GameObject("Button");
            // With the sound flag set, each click first calls GameManager.PlayClickSound with
            // eft/click and then Panel.Click, as the log order shows.
            panel.AddClick(button, lua.lua.GetFunction("Panel.Click"), true, "eft/click");
            panel.AddTouchEvent(button, lua.lua.GetFunction("Panel.Touch"));
            panel.AddHoverEvent(button, lua.lua.GetFunction("Panel.Hover"));
            panel.AddDragEvent(button, lua.lua.GetFunction("Panel.Drag"));
            UIScrollView sv = button.AddComponent<UIScrollView>();
            panel.AddSVStopedMoving(sv, lua.lua.GetFunction("Panel.Stopped"));
            // SendMessage drives the bound handlers with the press and hover flags and the drag
            // delta, and onStoppedMoving calls the scroll view handler.
            button.SendMessage("OnClick");
            button.SendMessage("OnPress", true);
            button.SendMessage("OnHover", false);
            button.SendMessage("OnDrag", new Vector2(1, 2));
            sv.onStoppedMoving();
            Assert.Equal("sound eft/click click touch true hover false drag stopped ", lua.lua["log"]);
            // After RemoveClick a further click adds nothing to the log.
            panel.RemoveClick(button);
            button.SendMessage("OnClick");
            Assert.Equal("sound eft/click click touch true hover false drag stopped ", lua.lua["log"]);

            panel.ClearEvent();
            // Destroying the panel after ClearEvent unloads bundle a, destroys the texture it
            // loaded from Resources, and logs the destroy line.
            Object.Destroy(go);
            w.Frames(1);
            Assert.Null(res.ExistAssetBundle("a.unity3d"));
            Assert.True(local == null);
            Assert.True(w.Logged("LuaBehaviour~Panel was destroy!"));
        }
    }

    [Fact]
    public void J13_PanelManager_creates_prefabs_with_a_LuaBehaviour_and_falls_back_when_unreadable() {
        using (World w = new World()) {
            string data = Util.DataPath;
            // Files with text contents make these bundles unreadable, to reach the fallback paths.
            World.Put(data + "prefabs/com/nope.unity3d", "not a bundle");
            World.Put(data + "prefabs/other/x/missing.unity3d", "not a bundle");
            World.Put(data + "prefabs/com/bag.unity3d", World.ZipBytes("Bag.prefab", ""));
            World.Put(data + "prefabs/module/shopmodule.unity3d", World.ZipBytes("ShopModule.prefab", ""));
            World.Put(data + "prefabs/other/bag/item.unity3d", World.ZipBytes("Item.prefab", ""));
            World.Put(data + "prefabs/other/bag/empty.unity3d", World.ZipBytes("Other.prefab", ""));
            World.Put(data + "prefabs/module/emptymodule.unity3d", World.ZipBytes("Other.prefab", ""));
            Facade.Instance.AddManager<ResourceManager>("ResourceManager").Initialize();
            PanelManager panels = Facade.Instance.AddManager<PanelManager>("PanelManager");
            LuaScriptMgr lua = w.Lua("made = {} function Made(go) made[#made + 1] = go end");
            // Names map to lowercase bundle paths. Bag reads prefabs/com/bag.unity3d, module Shop
            // reads prefabs/module/shopmodule.unity3d, and other bag/Item reads
            // prefabs/other/bag/item.unity3d.
            panels.CreateComPrefab("Bag", lua.lua.GetFunction("Made"));
            panels.CreateModulePrefab("Shop", true, lua.lua.GetFunction("Made"));
            panels.CreateOtherPrefab("bag/Item", lua.lua.GetFunction("Made"));
            panels.CreateComPrefab("Nope", lua.lua.GetFunction("Made"));
            panels.CreateOtherPrefab("bag/Empty", lua.lua.GetFunction("Made"));
            panels.CreateModulePrefab("Empty", true, lua.lua.GetFunction("Made"));
            // Only the three readable bundles that hold the named prefab answer Made. Nope and the
            // two bundles without their prefab log a Not Fund line with the path instead.
            object[] made = lua.lua.DoString("return table.unpack(made)");
            Assert.Equal(new[] { "Bag", "ShopModule", "Item" }, System.Array.ConvertAll(made, o => ((GameObject)o).name));
            Assert.NotNull(GameObject.Find("Bag").GetComponent<LuaBehaviour>());
            Assert.True(w.Logged("Not Fund>>>>>prefabs/com/Nope"));
            Assert.True(w.Logged("Not Fund>>>>>prefabs/other/bag/Empty") && w.Logged("Not Fund>>>>>prefabs/module/EmptyModule"));
            Assert.NotNull(panels.GetComPrefab("Bag").GetComponent<LuaBehaviour>());
            // For an unreadable bundle GetOtherPrefab still returns an object named Missing,
            // without a LuaBehaviour, and logs the path.
            GameObject missing = panels.GetOtherPrefab("x/Missing");
            Assert.Equal("Missing", missing.name);
            Assert.Null(missing.GetComponent<LuaBehaviour>());
            Assert.True(w.Logged("Not Fund>>>>>prefabs/other/x/Missing"));
            // A bundle file that does not exist at all throws FileNotFoundException rather than
            // logging.
            Assert.Throws<FileNotFoundException>(() => panels.CreateComPrefab("Gone", lua.lua.GetFunction("Made")));
        }
    }

    [Fact]
    public void J14_MusicManager_plays_each_kind_of_sound_while_its_switch_is_on() {
        using (World w = new World()) {
            Resources(w);
            MusicManager music = Facade.Instance.AddManager<MusicManager>("MusicManager");
            // After one frame the manager's own AudioSource is the background source that
            // PlayBackSound plays on.
            w.Frames(1);
            AudioSource bg = music.GetComponent<AudioSource>();
            Assert.NotNull(music.PlayBackSound("music/bg/main", 0.5f));
            Assert.True(bg.isPlaying);
            Assert.Equal(0.5f, bg.volume);
            music.StopPlayBackSound();
            Assert.False(bg.isPlaying);

            GameObject holder = new GameObject("Sources");
            AudioSource effect = holder.AddComponent<AudioSource>(), hero = holder.AddComponent<AudioSource>(),
                chat = holder.AddComponent<AudioSource>(), story = holder.AddComponent<AudioSource>();
            music.SetEffectAudioSource(effect);
            music.PlayEffectSound("music/bg/main");
            hero.loop = true;
            // PlayHeroVoice turns loop off on the given source before playing.
            music.PlayHeroVoice(hero, "music/bg/main");
            Assert.True(effect.isPlaying && hero.isPlaying && !hero.loop);
            music.PlayChatAudio(chat, World.Put(Path.Combine(w.Root, "voice.wav"), "wav"));
            // Chat audio is read from a file path and only starts after a wait, so the test polls.
            Assert.True(w.Until(() => chat.isPlaying));
            Assert.NotNull(music.PlayStoryAudio(story, "story/voice"));
            Assert.True(music.StoryAudioIsPlaying(story));
            // StoryAudioIsStop stops the story source, as the next check shows.
            music.StoryAudioIsStop(story);
            Assert.False(music.StoryAudioIsPlaying(story));

            // Setting both switch keys to 0 makes background and story playback return null and
            // leaves the effect source silent.
            PlayerPrefs.SetInt(Util.GetKey(AppConst.SoundBgSwitch), 0);
            PlayerPrefs.SetInt(Util.GetKey(AppConst.SoundEffectSwitch), 0);
            Assert.Null(music.PlayBackSound("music/bg/main", 1f));
            Assert.Null(music.PlayStoryAudio(story, "story/voice"));
            effect.Stop();
            music.PlayEffectSound("music/bg/main");
            Assert.False(effect.isPlaying || bg.isPlaying || story.isPlaying);
        }
    }
}
