using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.Networking;
using Debuger;

/// <summary>
/// A key plus an ordered list of parameters.
/// </summary>
public class ThreadEvent {
    public string Key;
    public List<object> evParams = new List<object>();
}

public class NotiData {
    public string evName;
    /// <summary>
    /// 参数
    /// </summary>
    public object evParam;
    /// <summary>
    /// Pairs an event name with one parameter object.
    /// </summary>
    public NotiData(string name, object param) {
        evName = name; evParam = param;
    }
}
