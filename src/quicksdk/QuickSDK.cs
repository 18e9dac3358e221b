/*
 * Plain data holders for SDK results: login user details, which inherit an error message field,
 * and a payment result carrying order ids and an extra callback parameter.
 */
using UnityEngine;
using SimpleFramework.Manager;
using SimpleFramework;

namespace quicksdk
{
    public class ErrorMsg 
    {

        public string errMsg;
    }

     public class UserInfo:ErrorMsg
    {
        /** 用户ID */
        public string uid;
        /** 用户名 */
        /** quickSDK建议的账号显示内容 */
        public string userName;
        /** 用户Token */
        public string token;
       
    }
    public class PayResult
    {
    // 订单号
        public string orderId;// QuickSDK生成的订单号
     
    // 透传参数
         public string cpOrderId;// 透传参数(cp订单号)
        // 游戏服务器提供的回调扩展参数
        public string extraParam;
    }
}
