/*
 * Checks the story-voice download and unpack flow, the zip extractor and the thread manager, each
 * in a fresh World, with a local GameServer serving the world's www folder where a download is
 * needed. Progress defines the Lua MainCtrl that ResourceManager calls; the tests read its fields
 * to see which progress kinds arrived and whether the finishing call ran. Until keeps frames
 * running while worker threads and sockets do their work, and the world's log is attached to
 * failures.
 */
using System.Collections.Generic;
using System.IO;
using SimpleFramework;
using SimpleFramework.Manager;
using Xunit;

public class UpdateTests {
    /// <summary>
    /// ShowZipFileProgress appends a kind to kinds only the first time it arrives, so 12 means kind
    /// 1 then kind 2, and keeps the latest a under k plus the kind; DoHandlePartSoundOver sets
    /// over.
    /// </summary>
    const string Progress = @"MainCtrl = { kinds = '' }
        function MainCtrl.ShowZipFileProgress(kind, a, b) if not MainCtrl['k' .. kind] then MainCtrl.kinds = MainCtrl.kinds .. kind end MainCtrl['k' .. kind] = a end
        function MainCtrl.DoHandlePartSoundOver() MainCtrl.over = true end";

    [Fact]
    public void J11_story_voice_pack_downloads_unpacks_and_writes_its_version() {
        using (World w = new World())
        using (GameServer server = new GameServer(w.Dir("www"), 0, 0)) {
            // The server holds the zip and the version text 7,a.mp3:x:1, and ResUrl points at it
            // with a trailing slash.
            World.Put(Path.Combine(w.Dir("www"), AppConst.partSoundZipFile), World.ZipBytes("a.mp3", "a", "ch1/b.mp3", "b"));
            World.Put(Path.Combine(w.Dir("www"), AppConst.storySoundVersion), "7,a.mp3:x:1");
            AppConst.ResUrl = server.Url + "/";
            LuaScriptMgr lua = w.Lua(Progress);
            ResourceManager res = Facade.Instance.AddManager<ResourceManager>("ResourceManager");
            Assert.True(res.NeedDownSoundPart());
            res.DownloadStorySoundPartZip();
            // Waits for the finishing call, then checks that kinds 1 and 2 were both reported and
            // that kind 2 ended at 1.0 to three decimals.
            Assert.True(w.Until(() => Equals(lua.lua["MainCtrl.over"], true)), string.Join("\n", w.Log));
            Assert.True("12" == (string)lua.lua["MainCtrl.kinds"], string.Join("\n", w.Log));
            Assert.Equal(1.0, (double)lua.lua["MainCtrl.k2"], 3);
            string story = Util.DataPath + AppConst.storySoundDir + "/";
            // The nested entry keeps its ch1 folder, the zip is gone from the story folder, and
            // the version file under DataPath holds the server's text, after which
            // NeedDownSoundPart is false.
            Assert.Equal("b", File.ReadAllText(story + "ch1/b.mp3"));
            Assert.False(File.Exists(story + AppConst.partSoundZipFile));
            Assert.True(File.Exists(Util.DataPath + AppConst.storySoundVersion), string.Join("\n", w.Log));
            Assert.Equal("7,a.mp3:x:1", File.ReadAllText(Util.DataPath + AppConst.storySoundVersion));
            Assert.False(res.NeedDownSoundPart());
        }
    }

    [Fact]
    public void A_voice_pack_already_in_place_is_unpacked_without_a_download() {
        using (World w = new World()) {
            // ResUrl points at a loopback port that the test serves nothing on, so the run has to
            // work from the zip already on disk.
            AppConst.ResUrl = "http://127.0.0.1:1/";
            string story = Util.DataPath + AppConst.storySoundDir + "/";
            World.Put(story + AppConst.partSoundZipFile, World.ZipBytes("c.mp3", "c"));
            LuaScriptMgr lua = w.Lua(Progress);
            ResourceManager res = Facade.Instance.AddManager<ResourceManager>("ResourceManager");
            res.DownloadStorySoundPartZip();
            Assert.True(w.Until(() => Equals(lua.lua["MainCtrl.over"], true)));
            // Only kind 2 is reported, and NeedDownSoundPart is still true with no version file
            // written.
            Assert.Equal("2", lua.lua["MainCtrl.kinds"]);
            Assert.Equal("c", File.ReadAllText(story + "c.mp3"));
            Assert.True(res.NeedDownSoundPart());
        }
    }

    [Fact]
    public void ExtraUPK_keeps_folders_and_reports_bytes_up_to_the_total_also_when_empty() {
        using (World w = new World()) {
            string zip = World.Put(Path.Combine(w.Root, "p.zip"), World.ZipBytes("x/1.txt", "123", "y/z/2.txt", "45678"));
            List<long[]> seen = new List<long[]>();
            // The entries hold 3 and 5 bytes for a total of 8, so the first report is (8, 3) and
            // the last is (8, 8).
            UPKExtra.ExtraUPK(zip, w.Dir("out"), new CodeProgress((size, done) => seen.Add(new[] { size, done })));
            Assert.Equal("45678", File.ReadAllText(Path.Combine(w.Root, "out/y/z/2.txt")));
            Assert.Equal(new long[] { 8, 3 }, seen[0]);
            Assert.Equal(new long[] { 8, 8 }, seen[seen.Count - 1]);
            seen.Clear();
            // An empty zip still ends with a report of (1, 1).
            UPKExtra.ExtraUPK(World.Put(Path.Combine(w.Root, "e.zip"), World.ZipBytes()), w.Dir("out2"), new CodeProgress((size, done) => seen.Add(new[] { size, done })));
            Assert.Equal(new long[] { 1, 1 }, seen[seen.Count - 1]);
            // A null progress callback is accepted and extraction still takes place.
            UPKExtra.ExtraUPK(zip, w.Dir("out3"), null);
            Assert.True(File.Exists(Path.Combine(w.Root, "out3/x/1.txt")));
        }
    }

    [Fact]
    public void ThreadManager_downloads_on_its_worker_and_answers_on_the_main_thread() {
        using (World w = new World())
        using (GameServer server = new GameServer(w.Dir("www"), 0, 0)) {
            World.Put(Path.Combine(w.Dir("www"), "f.txt"), "file");
            ThreadManager threads = Facade.Instance.AddManager<ThreadManager>("ThreadManager");
            string target = Path.Combine(w.Root, "f.txt");
            NotiData answer = null;
            int mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId, answerThread = 0;
            // The key UpdateDownload, with a URL and a target path as params, downloads the URL
            // into the target.
            ThreadEvent ev = new ThreadEvent { Key = "UpdateDownload" };
            ev.evParams.AddRange(new object[] { server.Url + "/f.txt?v=1", target });
            // The callback records the thread it runs on; the match with the test thread shows the
            // answer arrives on the main thread while frames run.
            threads.AddEvent(ev, d => { answer = d; answerThread = System.Threading.Thread.CurrentThread.ManagedThreadId; });
            Assert.True(w.Until(() => answer != null));
            Assert.Equal("UpdateDownload", answer.evName);
            // The answer carries the key back as evName and the target path as evParam.
            Assert.Equal(target, answer.evParam);
            Assert.Equal(mainThread, answerThread);
            Assert.Equal("file", File.ReadAllText(target));
        }
    }
}
