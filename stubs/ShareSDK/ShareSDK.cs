// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d, third-party sign-in and share). No
// client app is installed here, so every request answers ResponseState.Fail through its handler on
// the next frame. PlatformTypeAuthLogin, the project's addition, routes an authorization answer to
// the PlatformSDKManager manager.
using System.Collections;
using SimpleFramework.Manager;
using UnityEngine;

namespace cn.sharesdk.unity3d {
    public enum PlatformType { Unknown = 0, WeChat = 1, QQ = 2, Facebook = 3 }
    public enum ResponseState { Begin, Success, Fail, Cancel }

    public class ShareContent {
        public Hashtable content = new Hashtable();
    }

    public class ShareSDKImpl {
    }

    public class ShareSDK : View {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public string appKey;
        public string appSecret;
        public ShareSDKImpl shareSDKUtils = new ShareSDKImpl();
        public EventHandler authHandler, shareHandler, showUserHandler, getFriendsHandler, followFriendHandler;
        int reqID;

        const int ActionAuth = 1, ActionShare = 2, ActionUserInfo = 3, ActionFriends = 4, ActionFollow = 5;

        public void InitSDK(string appKey) { this.appKey = appKey; }
        public void InitSDK(string appKey, string appSecret) { this.appKey = appKey; this.appSecret = appSecret; }
        /// <summary>
        /// Ignores its argument, whereas the plug-in applies the given platform settings.
        /// </summary>
        public void SetPlatformConfig(Hashtable configInfo) { }
        public void DisableSSO(bool open) { }

        int Request(PlatformType type, int action) {
            int id = ++reqID;
            StartCoroutine(FailNextFrame(id, type, action));
            return id;
        }

        IEnumerator FailNextFrame(int id, PlatformType type, int action) {
            yield return null;
            Hashtable error = new Hashtable();
            error["error_msg"] = "no client for " + type + " on this device";
            OnError(id, type, action, error);
        }

        public int Authorize(PlatformType type) { return Request(type, ActionAuth); }
        public void CancelAuthorize(PlatformType type) { }
        /// <summary>
        /// Always false in this stub, whereas the ShareSDK plug-in reports whether the platform
        /// holds an authorization.
        /// </summary>
        public bool IsAuthorized(PlatformType type) { return false; }
        /// <summary>
        /// Always false in this stub, whereas the plug-in reports whether the platform's client app
        /// is installed on the device.
        /// </summary>
        public bool IsClientValid(PlatformType type) { return false; }
        public int GetUserInfo(PlatformType type) { return Request(type, ActionUserInfo); }
        public int ShareContent(PlatformType[] platforms, ShareContent content) { return Request(PlatformType.Unknown, ActionShare); }
        public int ShareContent(PlatformType platform, ShareContent content) { return Request(platform, ActionShare); }
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y) { return Request(PlatformType.Unknown, ActionShare); }
        public int ShowShareContentEditor(PlatformType platform, ShareContent content) { return Request(platform, ActionShare); }
        public int GetFriendList(PlatformType type, int count, int page) { return Request(type, ActionFriends); }
        public int AddFriend(PlatformType type, string account) { return Request(type, ActionFollow); }
        /// <summary>
        /// Gives an empty table in this stub, whereas the plug-in returns the details of the stored
        /// authorization.
        /// </summary>
        public Hashtable GetAuthInfo(PlatformType type) { return new Hashtable(); }

        public void StartShare(int platform, string title, string text, string url, string imageUrl, string imagePath,
            string titleUrl, string site, string siteUrl, string comment) {
            ShareContent content = new ShareContent();
            content.content["title"] = title;
            content.content["text"] = text;
            content.content["url"] = url;
            ShareContent((PlatformType)platform, content);
        }

        EventHandler HandlerFor(int action) {
            switch (action) {
                case ActionAuth: return authHandler;
                case ActionShare: return shareHandler;
                case ActionUserInfo: return showUserHandler;
                case ActionFriends: return getFriendsHandler;
                default: return followFriendHandler;
            }
        }

        public void OnComplete(int reqID, PlatformType type, int action, Hashtable res) {
            EventHandler handler = HandlerFor(action);
            if (handler != null) handler(reqID, ResponseState.Success, type, res);
        }

        public void OnError(int reqID, PlatformType type, int action, Hashtable throwable) {
            EventHandler handler = HandlerFor(action);
            if (handler != null) handler(reqID, ResponseState.Fail, type, throwable);
        }

        public void OnCancel(int reqID, PlatformType type, int action) {
            EventHandler handler = HandlerFor(action);
            if (handler != null) handler(reqID, ResponseState.Cancel, type, null);
        }

        /// <summary>Authorizes type and hands the answer to PlatformSDKManager's callbacks.</summary>
        public void PlatformTypeAuthLogin(PlatformType type) {
            authHandler = (id, state, platform, data) => {
                PlatformSDKManager manager = facade.GetManager<PlatformSDKManager>("PlatformSDKManager");
                if (manager == null) return;
                if (state == ResponseState.Success) manager.SdkSucAuthCallBack(platform, LitJson.JsonMapper.ToJson(data));
                else if (state == ResponseState.Cancel) manager.SdkCancelAuthCallBack(platform);
                else if (state == ResponseState.Fail) manager.SdkFailAuthCallBack(platform);
            };
            Authorize(type);
        }
    }
}
