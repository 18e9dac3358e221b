/*
 * Drives PlatformSDKManager from Lua on two user platforms. It checks the answers sent back to Lua
 * stubs of LoginCtrl and GameManager, the values set in AppConst, and the lines logged for channel
 * and device calls.
 */
using SimpleFramework;
using SimpleFramework.Manager;
using UnityEngine;
using Xunit;

public class PlatformTests {
    const string Ctrl = @"LoginCtrl = { log = '' } GameManager = {}
        function LoginCtrl.SdkFailAuthCallBack(pt) LoginCtrl.log = LoginCtrl.log .. 'fail' .. pt .. ' ' end
        function LoginCtrl.PlatformLoginSucToValidate(p) LoginCtrl.login = p end
        function GameManager.LogoutSuc(p) GameManager.out = true end";

    static LuaScriptMgr Sdk(World w, UserPlatformType platform) {
        // The platform is set before the script and managers are created, and the manager is
        // exposed to Lua as the global sdk.
        AppConst.UserPlatform = platform;
        LuaScriptMgr lua = w.Lua(Ctrl);
        Facade.Instance.AddManager<cn.sharesdk.unity3d.ShareSDK>("ShareSDK");
        lua.lua["sdk"] = Facade.Instance.AddManager<PlatformSDKManager>("PlatformSDKManager");
        w.Frames(1);
        return lua;
    }

    [Fact]
    public void J16_platform_logins_answer_LoginCtrl_and_quick_channel_calls_reach_the_SDK_and_device() {
        using (World w = new World()) {
            LuaScriptMgr lua = Sdk(w, UserPlatformType.quick);
            lua.lua.DoString(@"sdk:WeixinLogin() sdk:QQLogin() sdk:FaceBookLogin() sdk:QuickSDKLogin()
                sdk:QuickSDKPay('g1', 'gem', 6, 1, 'o1', 'x') sdk:StartLogout() sdk:LevelUp(7)
                sdk:StartLogin() sdk:InitPay('a,b') sdk:StartGooglePlayPay('sku', 'e') sdk:GooglePlayServerPayFinish('p') sdk:OpenJoinQQGroup('k')");
            // On the quick platform the logout answer is not given during the call; it arrives
            // after the two frames below.
            Assert.Null(lua.lua["GameManager.out"]);
            w.Frames(2);
            // The Weixin, QQ and FaceBook logins each answer with a failure, with platform types
            // 1, 2 and 3 in call order.
            Assert.Equal("fail1 fail2 fail3 ", lua.lua["LoginCtrl.log"]);
            string id = SystemInfo.deviceUniqueIdentifier;
            // The QuickSDK login answers with three fields built from the device id, joined by
            // bars.
            Assert.Equal("guest-" + id + "|" + id + "|guest_" + id, lua.lua["LoginCtrl.login"]);
            Assert.True(w.Logged("QuickSDK onPayFailed  cpOrderId==o1   extraParam==x"));
            Assert.False(w.Logged("onPaySuccess"));
            Assert.Equal(true, lua.lua["GameManager.out"]);
            Assert.Equal("7", AppConst.RoleLevel);
            Assert.True(w.Logged("[QuickSDK] updateRole role=0 name= level=7 server=101"));
            foreach (string call in new[] { "currentActivity.login()", "currentActivity.initPay(a,b)", "currentActivity.buy(sku, e)",
                    "currentActivity.consumeOrder(p)", "currentActivity.joinQQGroup(k)" })
                Assert.True(w.Logged(call), call);
        }
    }

    [Fact]
    public void On_the_default_platform_logout_answers_at_once_and_role_changes_skip_the_channel() {
        using (World w = new World()) {
            LuaScriptMgr lua = Sdk(w, UserPlatformType.pelnelor);
            // On the pelnelor platform GameManager.out is set before any frame runs, and after two
            // frames no QuickSDK line is logged.
            lua.lua.DoString("sdk:StartLogout() sdk:LevelUp(3) sdk:CreateNewRole() sdk:IntoGame() sdk:ExitGame()");
            Assert.Equal(true, lua.lua["GameManager.out"]);
            Assert.Equal("3", AppConst.RoleLevel);
            w.Frames(2);
            Assert.False(w.Logged("[QuickSDK]"));
        }
    }
}
