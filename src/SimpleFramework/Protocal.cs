/*
 * Defines shared integer protocol codes as compile-time constants; Connect and Exception are the
 * only two.
 */
using System;
using System.Net.Sockets;
using SimpleFramework.Manager;

namespace SimpleFramework {
    /// <summary>
    /// 协议类，交互协议
    /// </summary>
    public class Protocal {
        public const int Connect = 101;     //连接服务器
        public const int Exception = 102;   //异常断线
    }
}
