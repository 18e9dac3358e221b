using UnityEngine;
using cn.sharesdk.unity3d;
using LitJson;
#if UNITY_IOS
#endif
using quicksdk;
namespace SimpleFramework.Manager
{
    public class PlatformSDKManager : QuickSDKListener
    {
        AndroidJavaClass jc;
        AndroidJavaObject jo;
        // Use this for initialization
        void Start()
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (AppConst.UserPlatform == UserPlatformType.quick)
            {
                Util.LogError("QuickSDK initSdk");
                QuickSDK.getInstance().setListener(this);
                Util.LogError("QuickSDK channelType==" + QuickSDK.getInstance().channelType() + "  channelName==" + QuickSDK.getInstance().channelName());
                AppConst.UserSourceId = QuickSDK.getInstance().channelType();
            }
        }
        #region ShareSDK初始化函数 平台登录相关
        /// <summary>
        /// ShareSDK初始化函数
        /// </summary>
        public void Init()
        {
        }

        public void InitCallBack(string cbParams)
        {
        }

        /// <summary>
        /// 微信登录
        /// </summary>
        public void WeixinLogin()
        {
            LuaHelper.GetShareManager().PlatformTypeAuthLogin(PlatformType.WeChat);
        }


        /// <summary>
        /// QQ登录
        /// </summary>
        public void QQLogin()
        {
            LuaHelper.GetShareManager().PlatformTypeAuthLogin(PlatformType.QQ);
        }

        /// <summary>
        /// FaceBook登录
        /// </summary>
        public void FaceBookLogin()
        {
            LuaHelper.GetShareManager().PlatformTypeAuthLogin(PlatformType.Facebook);
        }

        public void SdkSucAuthCallBack(PlatformType pt, string jsonMsg)
        {
            Util.CallMethod("LoginCtrl", "SDKAuthSucToValidate", (int)pt,jsonMsg);
        }

        public void SdkCancelAuthCallBack(PlatformType pt)
        {
            Util.CallMethod("LoginCtrl", "SdkCancelAuthCallBack", (int)pt);
        }
        public void SdkFailAuthCallBack(PlatformType pt)
        {
            Util.CallMethod("LoginCtrl", "SdkFailAuthCallBack", (int)pt);
        }

      
        public void StartLogin()
        {
            jo.Call("login");
        }
        public void PlatformLoginCallBack(string cbParams)
        {
            Util.CallMethod("LoginCtrl", "PlatformLoginSucToValidate", cbParams);
        }
        #endregion

        #region IAP支付
        /// <summary>
        /// ios 初始化支付
        /// </summary>
        /// <param name="productIds">所有可购买的订单</param>
        public void InitPay(string productIds)
        {
            jo.Call("initPay", productIds);
        }

        #region ios
        public void StartApplePay(string sku,string extraData)
        {
        }
        public void AppleValidateCallBack(string infoMsg)
        {
            Util.CallMethod("GameManager", "ApplePayConnectSuc", infoMsg);
        }
        public void ApplePurchaseCallBack(string cbParams)
        {
            Util.CallMethod("GameManager", "ApplePayToValidate", cbParams);
        }
        public void AppleServerPayFinish(string paramValue)
        {
        }
        #endregion

        #region GooglePlay
        public void StartGooglePlayPay(string sku, string extraData)
        {
            jo.Call("buy", sku, extraData);
        }
        public void GooglePurchaseCallBack(string cbParams)
        {
            Util.CallMethod("GameManager", "GooglePayToValidate", cbParams);
        }
        public void GooglePlayServerPayFinish(string paramValue)
        {
            jo.Call("consumeOrder", paramValue);
        }
        #endregion
        /// <summary>
        /// 回到游戏了
        /// </summary>
        /// <param name="paramValue"></param>
        public void AppPayOver(string paramValue)
        {
            Util.CallMethod("GameManager", "GamePayOver", paramValue);
        }
        #endregion


        /// <summary>
        /// Q群
        /// </summary>
        /// <param name="idkey"></param>
        public void OpenJoinQQGroup(string idkey)
        {
            jo.Call("joinQQGroup", idkey);
        }


        #region quicksdk

        public void ExitGame()
        {
            if (AppConst.UserPlatform == UserPlatformType.quick)
            {
                if (QuickSDK.getInstance().isChannelHasExitDialog())
                {
                    QuickSDK.getInstance().exit();
                }
                else
                {
                    QuickSDK.getInstance().exit();
                }
            }
        }

        /// <summary>
        /// SDK创建角色
        /// </summary>
        public void CreateNewRole()
        {
            if (AppConst.UserPlatform==UserPlatformType.quick)
            {
                GameRoleInfo roleinfo = CreateGameRole();
                QuickSDK.getInstance().createRole(roleinfo);
            }
        }

        /// <summary>
        /// 进入游戏
        /// </summary>

        public void IntoGame()
        {
            if (AppConst.UserPlatform == UserPlatformType.quick)
            {
                GameRoleInfo roleinfo = CreateGameRole();
                QuickSDK.getInstance().enterGame(roleinfo);
            }
        }

        public void LevelUp(int lev)
        {
            AppConst.RoleLevel = "" + lev;
            if (AppConst.UserPlatform == UserPlatformType.quick)
            {
                GameRoleInfo roleinfo = CreateGameRole();
                QuickSDK.getInstance().updateRole(roleinfo);
            }
        }
        /// <summary>
        /// 切换帐号回调
        /// </summary>
        /// <param name="paramValues"></param>
        public void ChangeAccountCallBack(string paramValues)
        {
            Util.CallMethod("GameManager", "ChangeAccountSuc", paramValues);
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        public void StartLogout()
        {
            if (AppConst.UserPlatform == UserPlatformType.quick)
            {
                QuickSDK.getInstance().logout();
            }
            else
            {
                LogoutCallBack("");
            }
        }
        /// <summary>
        /// 退出登录回调
        /// </summary>
        /// <param name="paramValues"></param>
        public void LogoutCallBack(string paramValues)
        {
            Util.CallMethod("GameManager", "LogoutSuc", paramValues);
        }

        public void QuickSDKLogin()
        {
            QuickSDK.getInstance().login();
        }

        /// <summary>
        /// QuickSDK支付
        /// </summary>
        public void QuickSDKPay(string gid, string gname, double paymoney, int gnum,string gdoid, string extras)
        {
            Util.LogError("发起QuickSDK支付接口  gid==" + gid + "   gname==" + gname + "   paymoney==" + paymoney + "   gnum==" + gnum + "  gdoid==" + gdoid + "   extras=="+extras);
            OrderInfo info = new OrderInfo();
            info.goodsID = gid;
            info.goodsName = gname;
            info.amount = paymoney;
            info.count = gnum;
            info.cpOrderID = gdoid;// 实现生成订单
            info.extrasParams = extras;

            GameRoleInfo roleInfo = CreateGameRole();
            QuickSDK.getInstance().pay(info, roleInfo);
        }
        private GameRoleInfo CreateGameRole()
        {
            GameRoleInfo roleInfo = new GameRoleInfo();
            roleInfo.gameRoleBalance = "0";      //用户游戏内账户余额（如：math币的余额，必须为正整数）。最大长度32，示例：1000。没有请填0
            roleInfo.gameRoleID = "" + AppConst.UserId; //用户游戏角色ID；必须为正整数。最大长度32.示例:1000
            roleInfo.gameRoleLevel = AppConst.RoleLevel;   //用户游戏角色等级，必须为正整数。最大长度32.示例:2
            roleInfo.gameRoleName = AppConst.RoleName;  //用户游戏角色名
            roleInfo.partyName = AppConst.RoleLeagueName;       //用户所在帮派名
            roleInfo.serverID = "" + AppConst.ServerId;        //游戏服务器ID（如：区服id）,必须为正整数。最大长度32。示例:10001代表10区1服
            roleInfo.serverName = "" + AppConst.ServerId;        //游戏服务器名称
            roleInfo.vipLevel = AppConst.RoleVipLevel;       //用户游戏VIP等级
            roleInfo.roleCreateTime = AppConst.RoleCreateTime;        //Role创建时间(该字段为角色创建的时间戳，注:不要取注册角色的时间戳。示例:1432026000

            //下面字段仅作备用，非必须字段，可以不传，传了游戏内会有对应展示功能
            roleInfo.gameRoleGender = "";    //角色性别
            roleInfo.gameRolePower = "";    //角色战力,示例:8000
            roleInfo.partyId = "";    //帮派ID，示例:11
            roleInfo.professionId = "";    // 例如:null
            roleInfo.profession = "";    // 例如:null
            roleInfo.partyRoleId = "";    // 例如:null
            roleInfo.partyRoleName = "";    // 例如:null
            roleInfo.friendlist = "";    // 例如:null
            return roleInfo;
        }
        


        /////回调相关
        // 初始化成功回调
        public override void onInitSuccess()
        {
            Util.LogError("QuickSDK onInitSuccess");
        }
        // 初始化失败回调,重试初始化也许能解决问题
        public override void onInitFailed(ErrorMsg errMsg)
        {
            Util.LogError("QuickSDK onInitFailed");
        }
        // 登陆成功回调
        public override void onLoginSuccess(UserInfo userInfo)
        {
            Util.LogError("QuickSDK onLoginSuccess  " + userInfo.uid + "|" + userInfo.userName);
            PlatformLoginCallBack(userInfo.token + "|" + userInfo.uid + "|" + userInfo.userName);

        }
        // 登陆失败回调,可能有取消,可以选择重试登陆
        public override void onLoginFailed(ErrorMsg errMsg)
        {
            Util.LogError("QuickSDK onLoginFailed====errMsg==" + errMsg.errMsg);
            QuickSDKLogin();
        }
        // 游戏接入SDK不提供账号切换，若第三方渠道提供了账号切换，登入模块才会回调此处
        public override void onSwitchAccountSuccess(UserInfo userInfo)
        {
            Util.LogError("QuickSDK onSwitchAccountSuccess" + userInfo.uid + "|" + userInfo.userName);
            ChangeAccountCallBack(userInfo.token + "|" + userInfo.uid + "|" + userInfo.userName);
        }
        //登出成功回调
        public override void onLogoutSuccess()
        {
            Util.LogError("QuickSDK onLogoutSuccess");
            LogoutCallBack("");
        }
        //支付成功回调,游戏此处可以发奖励
        public override void onPaySuccess(PayResult payResult)
        {
            Util.LogError("QuickSDK onPaySuccess  cpOrderId==" + payResult.cpOrderId + "   extraParam==" + payResult.extraParam);
        }
        //支付取消时的回调
        public override void onPayCancel(PayResult payResult)
        {
            Util.LogError("QuickSDK onPayCancel  cpOrderId==" + payResult.cpOrderId + "   extraParam==" + payResult.extraParam);
        }
        //支付失败回调
        public override void onPayFailed(PayResult payResult)
        {
            Util.LogError("QuickSDK onPayFailed  cpOrderId==" + payResult.cpOrderId + "   extraParam==" + payResult.extraParam);
        }
        //游戏退出成功
        public override void onExitSuccess()
        {
            Util.LogError("QuickSDK onExitSuccess");
            QuickSDK.getInstance().exitGame();
        }
        #endregion
    }
}
