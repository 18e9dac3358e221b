using System.Collections.Generic;
using System.Linq;
using puremvc.interfaces;
using UnityEngine;

/// <summary>A view that keeps every message it is registered for, as "name:body".</summary>
public class Recorder : View {
    public readonly List<string> Seen = new List<string>();

    public static Recorder Listen(params string[] names) {
        Recorder r = new GameObject("Recorder").AddComponent<Recorder>();
        Object.DontDestroyOnLoad(r.gameObject);
        r.RegisterMessage(r, names.ToList());
        return r;
    }

    public override void OnMessage(IMessage message) {
        Seen.Add(message.Name + ":" + message.Body);
    }
}
