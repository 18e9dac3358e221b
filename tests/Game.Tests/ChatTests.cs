/*
 * Drives a ChatView through its Lua controller in a test World and checks a pipe-joined log that
 * the Lua side builds from every callback the view pushes. Each test runs Lua against the view,
 * advances frames, then compares that log. NewChat must run before Log or Run, since both read the
 * LuaScriptMgr.Instance it creates. A second IMAPI client, logged in as bob, plays the other side
 * of room and private chats. The face tests check the text and face positions that GetChatFaceText
 * hands to a Lua callback.
 */
using System.Collections.Generic;
using System.IO;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using YIMEngine;
using Xunit;

public class ChatTests {
    /// <summary>
    /// Lua loaded ahead of each test's own script, so a script can override a ChatCtrl member such
    /// as key or InitYouMeSDK. Each handler appends one entry to ChatCtrl.log, which ChatCtrl.Log
    /// joins with '|'. SendAudioMsgCallBack also keeps msgId for the later download, and
    /// Network.OnApplicationStatus keeps the pause flag for the pause check.
    /// </summary>
    const string Ctrl = @"ChatCtrl = { log = {}, key = 'app-key' }
        local function add(s) ChatCtrl.log[#ChatCtrl.log + 1] = s end
        function ChatCtrl.InitYouMeSDK() add('init') view:InitYouMeSdk(ChatCtrl.key, 'secret') end
        function ChatCtrl.PushYouMeSDKLoginSuc(o) add('login ' .. o.code) end
        function ChatCtrl.PushErrorMessage(o) add('error ' .. o.code) end
        function ChatCtrl.SendTextMsgCallBack(o) add('sent ' .. o.code) end
        function ChatCtrl.PushTextMsg(o) add('text ' .. o.sendId .. ' ' .. o.txtMsg .. ' ' .. o.chatType) end
        function ChatCtrl.SendAudioMsgCallBack(o) add('voice sent ' .. o.code) ChatCtrl.voiceId = o.msgId end
        function ChatCtrl.PushAudioMsg(o) add('voice ' .. o.param) end
        function ChatCtrl.PushCanPlayAudioMsg(o) add('play ' .. o.savePath) end
        function ChatCtrl.Face(text, list) ChatCtrl.text = text ChatCtrl.faces = list end
        function ChatCtrl.Log() return table.concat(ChatCtrl.log, '|') end
        Network = {} function Network.OnApplicationStatus(p) Network.paused = p end";

    /// <summary>
    /// Sets the user and server ids, clears IMAPI's static instance field by reflection so an
    /// earlier test's client is not reused, loads the controller plus the extra script, and exposes
    /// the view to Lua as the global view. The assertions depend on these ids. The view joins room
    /// '7' while bob joins '101_7', and the view's own private text to '42' comes back with sendId
    /// 42.
    /// </summary>
    static ChatView NewChat(World w, string script = "") {
        AppConst.UserId = 42;
        AppConst.ServerId = 101;
        typeof(IMAPI).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        LuaScriptMgr lua = w.Lua(Ctrl + "\n" + script);
        ChatView view = new GameObject("ChatView").AddComponent<ChatView>();
        lua.lua["view"] = view;
        return view;
    }

    /// <summary>
    /// Returns the joined callback log, which is an empty string while no callback has reached Lua.
    /// </summary>
    static string Log() { return (string)LuaScriptMgr.Instance.lua.DoString("return ChatCtrl.Log()")[0]; }

    /// <summary>
    /// Runs a Lua chunk, then gives the view frames to deliver its queued callbacks before reading
    /// the log. Callers pass zero frames where the Lua callback sets its result during the call
    /// itself.
    /// </summary>
    static string Run(World w, string lua, int frames = 6) {
        LuaScriptMgr.Instance.lua.DoString(lua);
        w.Frames(frames);
        return Log();
    }

    [Fact]
    public void J15_chat_logs_in_joins_rooms_sends_text_and_voice_and_lays_out_faces() {
        using (World w = new World()) {
            ChatView view = NewChat(w);
            // Four frames are enough for init and a successful login, which is logged with code 0.
            w.Frames(4);
            Assert.Equal("init|login 0", Log());

            IMAPI bob = new IMAPI();
            bob.Init("app-key", "secret");
            bob.Login("bob", "bob", "");
            bob.JoinChatRoom("101_7");
            ulong id;
            Run(w, "view:JoinChatRoom('7')");
            bob.SendTextMessage("101_7", ChatType.RoomChat, "hello room", out id);
            // A room message arrives with bob as sender and chat type 2.
            Assert.EndsWith("|text bob hello room 2", Run(w, ""));
            Run(w, "view:ExitChatRoom('7')");
            bob.SendTextMessage("101_7", ChatType.RoomChat, "gone", out id);
            // Once the view has left the room, later room messages no longer reach it.
            Assert.DoesNotContain("gone", Run(w, ""));

            // A private text to its own id 42 yields both the send status and the incoming text,
            // with chat type 1.
            Assert.EndsWith("|sent 0|text 42 hi me 1", Run(w, "view:SendTextMsg('42', 1, 'hi me')"));
            // The argument of StopAndSendAudioMsg comes back as the param of the received voice
            // message.
            Assert.EndsWith("|voice sent 0|voice p1", Run(w, "view:SendAudioMsg('42', 1) view:StopAndSendAudioMsg('p1')"));
            string path = Path.Combine(w.Root, "voices/v.wav").Replace("\\", "/");
            // Downloads by the msgId kept in ChatCtrl.voiceId. Backslashes are turned into forward
            // slashes so the path matches the logged savePath exactly.
            Assert.EndsWith("|play " + path, Run(w, "view:StartDownloadVoice(ChatCtrl.voiceId, '" + path + "')"));
            Assert.True(File.Exists(path));

            // FilterWords is static, so it is cleared in finally to keep the entry from leaking
            // into other tests.
            IMAPI.FilterWords.Add("bad");
            try {
                Assert.Equal("a *** word", LuaScriptMgr.Instance.lua.DoString("return view:FilterKeyWord('a bad word')")[0]);
            } finally {
                IMAPI.FilterWords.Clear();
            }
            Run(w, "view:GetMyNearbyUsers(5)");
            // The nearby-user lookup writes bob's id to the World log.
            Assert.True(w.Logged("UserID=====bob"));

            // While paused, the incoming private text is held back and Network.paused is true.
            // Resuming delivers it.
            view.gameObject.SendMessage("OnApplicationPause", true);
            bob.SendTextMessage("42", ChatType.PrivateChat, "while away", out id);
            Assert.DoesNotContain("while away", Run(w, ""));
            Assert.Equal(true, LuaScriptMgr.Instance.lua["Network.paused"]);
            view.gameObject.SendMessage("OnApplicationPause", false);
            Assert.EndsWith("|text bob while away 1", Run(w, ""));

            UILabel label = new GameObject("Msg").AddComponent<UILabel>();
            LuaScriptMgr.Instance.lua["label"] = label;
            // Zero frames, because the Face callback stores its results during the call. In the
            // expected values, face code '#05' becomes six spaces, and the face's Vector3 carries
            // x 40, y -5 and the face number 5 in z.
            Run(w, "view:GetChatFaceText(label, 200, 'ab#05cd', 10, 20, 1, false, ChatCtrl.Face)", 0);
            Assert.Equal("ab      cd", LuaScriptMgr.Instance.lua["ChatCtrl.text"]);
            Assert.Equal(new List<Vector3> { new Vector3(40, -5, 5) }, LuaScriptMgr.Instance.lua["ChatCtrl.faces"]);
            // Logs bob out so his client does not outlive the World.
            bob.Logout();
        }
    }

    [Fact]
    public void Init_without_a_key_reports_an_error_and_never_logs_in() {
        using (World w = new World()) {
            // An empty key makes init report error 3 before any login entry.
            NewChat(w, "ChatCtrl.key = ''");
            w.Frames(4);
            // The view is looked up again because NewChat's return value is dropped.
            ChatView view = Object.FindObjectOfType<ChatView>();
            // The only login entry comes from this direct OnLogin call, and it follows the error.
            view.OnLogin(ErrorCode.Success, "42");
            w.Frames(3);
            Assert.Equal("init|error 3|login 0", Log());
        }
    }

    [Fact]
    public void Chat_callbacks_reach_Lua_one_a_frame_and_only_while_logged_in() {
        using (World w = new World()) {
            ChatView view = NewChat(w, "ChatCtrl.InitYouMeSDK = function() end");
            w.Frames(1);
            // Before any login the send status is held back, so the log stays empty.
            view.OnSendMessageStatus(1, ErrorCode.Success);
            w.Frames(2);
            Assert.Equal("", Log());
            // A failed login (NotInit, logged as code 1) releases the held status on the next
            // frame and the login on the frame after, one callback per frame.
            view.OnLogin(ErrorCode.NotInit, "42");
            w.Frames(1);
            Assert.Equal("sent 0", Log());
            w.Frames(1);
            Assert.Equal("sent 0|login 1", Log());
            // After a failed login, a new send status is again held back.
            view.OnSendMessageStatus(2, ErrorCode.Success);
            w.Frames(2);
            Assert.Equal("sent 0|login 1", Log());
            // A successful login delivers the held status and then the login over two frames.
            view.OnLogin(ErrorCode.Success, "42");
            w.Frames(2);
            Assert.Equal("sent 0|login 1|sent 0|login 0", Log());
            // Logging out adds no entry to the log.
            view.OnLogout();
            w.Frames(2);
            Assert.Equal("sent 0|login 1|sent 0|login 0", Log());
        }
    }

    [Fact]
    public void Face_layout_breaks_lines_at_the_row_width_and_offsets_faces_by_line_and_label() {
        using (World w = new World()) {
            NewChat(w, "ChatCtrl.InitYouMeSDK = function() end");
            UILabel label = new GameObject("Msg").AddComponent<UILabel>();
            label.transform.localPosition = new Vector3(100, 50, 0);
            LuaScriptMgr.Instance.lua["label"] = label;
            Run(w, "view:GetChatFaceText(label, 200, 'aaaaaaaaaaaa#03x#99y', 10, 20, 0, false, ChatCtrl.Face)", 0);
            // Rows hold ten characters here. The twelve a's wrap after ten, '#03' becomes six
            // spaces on the second row, and '#99' stays as plain text.
            Assert.Equal("aaaaaaaaaa\naa      x#\n99y", LuaScriptMgr.Instance.lua["ChatCtrl.text"]);
            // The face sits at the label's (100, 50) plus 40 + 10 across and minus 20 + 5 down, a
            // row lower than in the first test, with 3 in z. The label itself keeps the raw text.
            Assert.Equal(new List<Vector3> { new Vector3(100 + 40 + 10, 50 - 20 - 5, 3) }, LuaScriptMgr.Instance.lua["ChatCtrl.faces"]);
            Assert.Equal("aaaaaaaaaaaa#03x#99y", label.text);
        }
    }
}
