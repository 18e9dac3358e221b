/*
 * Checks the framework core in a test World. It covers message routing through Facade to a
 * registered command and to Recorder views, the loading scene's reaction to update and network
 * messages, and how C# objects pass into and out of Lua. CountCommand collects message bodies in a
 * static list, which the routing test clears first. Listener stubs the SDK listener callbacks and
 * counts only onExitSuccess calls, so calls made from Lua can be checked.
 */
using System.Collections.Generic;
using puremvc.interfaces;
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CoreTests {
    public class CountCommand : ControllerCommand {
        /// <summary>
        /// Static, so it outlives a single test, which is why the routing test clears it before
        /// sending.
        /// </summary>
        public static readonly List<object> Bodies = new List<object>();
        public override void Execute(IMessage message) { Bodies.Add(message.Body); }
    }

    [Fact]
    public void A_message_reaches_its_command_and_every_registered_view_until_removed() {
        using (World w = new World()) {
            CountCommand.Bodies.Clear();
            Facade.Instance.RegisterCommand("Ping", typeof(CountCommand));
            // a listens to Ping only, while b listens to Ping and Other. Seen records each message
            // as name:body.
            Recorder a = Recorder.Listen("Ping"), b = Recorder.Listen("Ping", "Other");
            Facade.Instance.SendMessageCommand("Ping", 1);
            // Only a stops hearing Ping. The command and b still get later Ping messages.
            Facade.Instance.RemoveMessage(a, new List<string> { "Ping" });
            Facade.Instance.SendMessageCommand("Ping");
            Facade.Instance.SendMessageCommand("Other", "x");
            // A Ping with no body reaches the command as null and is recorded as 'Ping:'. Other
            // has no command, so only b sees it.
            Assert.Equal(new object[] { 1, null }, CountCommand.Bodies);
            Assert.Equal(new[] { "Ping:1" }, a.Seen);
            Assert.Equal(new[] { "Ping:1", "Ping:", "Other:x" }, b.Seen);
        }
    }

    [Fact]
    public void LoadingScene_shows_messages_and_progress_and_its_dialog_sends_the_retry() {
        using (World w = new World()) {
            // Registers the scenes, then loads the loading scene whose labels the following
            // messages update.
            Scenes.Register();
            SceneManager.LoadScene("LoadingScene");
            Recorder sent = Recorder.Listen("NetworkPause");
            // Code 3 is shown as its text in msgTxt. Progress 45 sets the slider to 0.45 and the
            // value label to 45% wrapped in bold markup.
            Facade.Instance.SendMessageCommand("UpdateMessage", "3");
            Facade.Instance.SendMessageCommand("UpdateLoadProgress", 45);
            Assert.Equal("正在检查游戏版本...", GameObject.Find("msgTxt").GetComponent<UILabel>().text);
            Assert.Equal(0.45f, GameObject.Find("progressBar").GetComponent<UISlider>().value, 3);
            Assert.Equal("[b]45%[-]", GameObject.Find("progressBar/val").GetComponent<UILabel>().text);
            Assert.Null(GameObject.Find("ConfirmDialog"));
            // '10,2' opens the confirm dialog. Its button closes the dialog and sends NetworkPause
            // with no body.
            Facade.Instance.SendMessageCommand("NetworkClosed", "10,2");
            Assert.Equal("[000000]网络异常,请确认网络通畅后重试![-]", GameObject.Find("ConfirmDialog/msg").GetComponent<UILabel>().text);
            GameObject.Find("ConfirmDialog/confirmBtn").SendMessage("OnClick");
            Assert.Null(GameObject.Find("ConfirmDialog"));
            Assert.Equal(new[] { "NetworkPause:" }, sent.Seen);
            // '10,9' opens no dialog.
            Facade.Instance.SendMessageCommand("NetworkClosed", "10,9");
            Assert.Null(GameObject.Find("ConfirmDialog"));
        }
    }

    public class Listener : quicksdk.QuickSDKListener {
        public int exits;
        public override void onInitSuccess() { }
        public override void onInitFailed(quicksdk.ErrorMsg errMsg) { }
        public override void onLoginSuccess(quicksdk.UserInfo userInfo) { }
        public override void onSwitchAccountSuccess(quicksdk.UserInfo userInfo) { }
        public override void onLoginFailed(quicksdk.ErrorMsg errMsg) { }
        public override void onLogoutSuccess() { }
        public override void onPaySuccess(quicksdk.PayResult payResult) { }
        public override void onPayCancel(quicksdk.PayResult payResult) { }
        public override void onPayFailed(quicksdk.PayResult payResult) { }
        /// <summary>
        /// Counts calls so the test can tell that Lua reached the method.
        /// </summary>
        public override void onExitSuccess() { exits++; }
    }

    [Fact]
    public void Objects_round_trip_through_Lua_and_find_members_of_their_registered_base_type() {
        using (World w = new World()) {
            // f returns its first argument, its second doubled, and whether its first and third
            // arguments are the same Lua value.
            LuaScriptMgr lua = w.Lua("M = {} function M.f(go, n, again) return go, n * 2, rawequal(go, again) end");
            GameObject go = new GameObject("Thing");
            object[] r = Util.CallMethod("M", "f", go, 3, go);
            Assert.Same(go, r[0]);
            // Lua numbers come back to C# as double.
            Assert.Equal(6.0, r[1]);
            // Passing the same GameObject twice gives the same Lua value, so rawequal is true.
            Assert.Equal(true, r[2]);
            Object.DestroyImmediate(go);
            // Once destroyed, the object comes back from Lua as null.
            Assert.Null(Util.CallMethod("M", "f", go, 1, null)[0]);

            Listener listener = new GameObject("Listener").AddComponent<Listener>();
            lua.lua["l"] = listener;
            // The second call's extra string argument is accepted, and both calls are counted.
            lua.lua.DoString("l:onExitSuccess() l:onExitSuccess('{}')");
            Assert.Equal(2, listener.exits);
            PlatformSDKManager sdk = new GameObject("Sdk").AddComponent<PlatformSDKManager>();
            lua.lua["sdk"] = sdk;
            Assert.Same(typeof(PlatformSDKManager), lua.lua.DoString("return sdk:GetClassType()")[0]);
            // For the listener, GetClassType gives the QuickSDKListener base type rather than
            // Listener.
            Assert.Same(typeof(quicksdk.QuickSDKListener), lua.lua.DoString("return l:GetClassType()")[0]);
            Assert.Equal(true, lua.lua.DoString("return sdk == sdk and sdk ~= l")[0]);
        }
    }
}
