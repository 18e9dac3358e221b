/*
 * Takes a network message whose body is a pair of an int and a ByteBuffer, and forwards both to
 * Network's OnSocket through Util.CallMethod, ignoring null bodies.
 */
using UnityEngine;
using puremvc.interfaces;
using System.Collections.Generic;
using SimpleFramework;

/// <summary>
/// 网络委托命令
/// </summary>
public class SocketCommand : ControllerCommand {
    public override void Execute(IMessage message) {
        object data = message.Body;       
        if (data == null) {
            return;
        }
        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)data;
        Util.CallMethod("Network", "OnSocket", buffer.Key, buffer.Value);
    }
}
