// Stand-in for the QuickSDK plug-in (quicksdk, channel sign-in and billing). Login answers a guest
// user made from the device id; pay always answers onPayFailed (unpaid); logout and exit answer
// success. Each answer reaches the listener on the next frame, never inside the call.
using System;
using System.Collections;
using UnityEngine;

namespace quicksdk {
    public abstract class QuickSDKListener : MonoBehaviour {
        public abstract void onInitSuccess();
        public abstract void onInitFailed(ErrorMsg errMsg);
        public abstract void onLoginSuccess(UserInfo userInfo);
        public abstract void onSwitchAccountSuccess(UserInfo userInfo);
        public abstract void onLoginFailed(ErrorMsg errMsg);
        public abstract void onLogoutSuccess();
        public abstract void onPaySuccess(PayResult payResult);
        public abstract void onPayCancel(PayResult payResult);
        public abstract void onPayFailed(PayResult payResult);
        public abstract void onExitSuccess();

        // The SDK's own entry points: each answer arrives as a JSON message and is read into its object.
        static T Read<T>(string message) { return LitJson.JsonMapper.ToObject<T>(message); }
        public void onInitSuccess(string message) { onInitSuccess(); }
        public void onInitFailed(string message) { onInitFailed(Read<ErrorMsg>(message)); }
        public void onLoginSuccess(string message) { onLoginSuccess(Read<UserInfo>(message)); }
        public void onSwitchAccountSuccess(string message) { onSwitchAccountSuccess(Read<UserInfo>(message)); }
        public void onLoginFailed(string message) { onLoginFailed(Read<ErrorMsg>(message)); }
        public void onLogoutSuccess(string message) { onLogoutSuccess(); }
        public void onPaySuccess(string message) { onPaySuccess(Read<PayResult>(message)); }
        public void onPayCancel(string message) { onPayCancel(Read<PayResult>(message)); }
        public void onPayFailed(string message) { onPayFailed(Read<PayResult>(message)); }
        public void onExitSuccess(string message) { onExitSuccess(); }
    }

    public class GameRoleInfo {
        public string gameRoleBalance, gameRoleID, gameRoleLevel, gameRoleName, partyName, serverID, serverName,
            vipLevel, roleCreateTime, gameRoleGender, gameRolePower, partyId, professionId, profession,
            partyRoleId, partyRoleName, friendlist;
    }

    public class OrderInfo {
        public string goodsID, goodsName, cpOrderID, extrasParams;
        public double amount;
        public int count;
    }

    public class QuickSDK {
        static readonly QuickSDK instance = new QuickSDK();
        QuickSDKListener listener;

        public static QuickSDK getInstance() { return instance; }
        public void setListener(QuickSDKListener listener) { this.listener = listener; }
        /// <summary>
        /// These give fixed answers: the real SDK reports the installed channel's type and name and
        /// whether that channel shows its own exit dialog, while here every build looks like a
        /// guest channel without one.
        /// </summary>
        public int channelType() { return 0; }
        public string channelName() { return "guest"; }
        public bool isChannelHasExitDialog() { return false; }

        void NextFrame(Action<QuickSDKListener> answer) {
            if (listener != null) listener.StartCoroutine(Answer(listener, answer));
        }

        static IEnumerator Answer(QuickSDKListener target, Action<QuickSDKListener> answer) {
            yield return null;
            answer(target);
        }

        public void login() {
            string id = SystemInfo.deviceUniqueIdentifier;
            UserInfo user = new UserInfo { uid = id, userName = "guest_" + id, token = "guest-" + id };
            NextFrame(l => l.onLoginSuccess(user));
        }

        public void logout() { NextFrame(l => l.onLogoutSuccess()); }
        public void exit() { NextFrame(l => l.onExitSuccess()); }
        /// <summary>
        /// This only logs, whereas the real SDK's exitGame ends the application.
        /// </summary>
        public void exitGame() { Debug.Log("[QuickSDK] exitGame"); }

        public void createRole(GameRoleInfo role) { Print("createRole", role); }
        public void enterGame(GameRoleInfo role) { Print("enterGame", role); }
        public void updateRole(GameRoleInfo role) { Print("updateRole", role); }

        static void Print(string call, GameRoleInfo role) {
            Debug.Log("[QuickSDK] " + call + " role=" + role.gameRoleID + " name=" + role.gameRoleName + " level=" + role.gameRoleLevel + " server=" + role.serverID);
        }

        /// <summary>Nothing is ever paid here.</summary>
        public void pay(OrderInfo order, GameRoleInfo role) {
            PayResult result = new PayResult { orderId = string.Empty, cpOrderId = order.cpOrderID, extraParam = order.extrasParams };
            NextFrame(l => l.onPayFailed(result));
        }
    }
}
