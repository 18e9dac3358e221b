/*
 * A single Facade, made on first use of Instance, links senders to handlers. SendMessageCommand
 * wraps a name and body in a Message, runs a new instance of the command type registered for that
 * name, and then calls OnMessage on each view listed for it. Managers sit in a name-keyed map,
 * either as components on the GameManager object or as plain objects, and View subclasses read
 * them back through GetManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using puremvc.interfaces;
using puremvc.patterns.facade.notify;
using SimpleFramework.Manager;

/// <summary>
/// Routes each message to the command registered for its name and to every view registered for
/// it, and keeps the managers by name on one object named GameManager.
/// </summary>
public class Facade {
    static Facade instance;
    readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
    readonly Dictionary<string, List<View>> views = new Dictionary<string, List<View>>();
    readonly Dictionary<string, object> managers = new Dictionary<string, object>();

    public static Facade Instance {
        get { return instance ?? (instance = new Facade()); }
    }

    public void RegisterCommand(string name, Type commandType) {
        commands[name] = commandType;
    }

    public void RegisterMessage(View view, List<string> names) {
        foreach (string name in names) {
            if (!views.ContainsKey(name)) views[name] = new List<View>();
            // The check keeps a view listed once per name, so registering twice does not deliver a
            // message twice.
            if (!views[name].Contains(view)) views[name].Add(view);
        }
    }

    public void RemoveMessage(View view, List<string> names) {
        foreach (string name in names) {
            if (views.ContainsKey(name)) views[name].Remove(view);
        }
    }

    public void SendMessageCommand(string name, object body = null) {
        IMessage message = new Message(name, body);
        Type command;
        // A fresh command is created for each message, so commands keep no state between sends.
        // The type needs a public parameterless constructor and must derive from
        // ControllerCommand, or the cast throws.
        if (commands.TryGetValue(name, out command)) {
            ((ControllerCommand)Activator.CreateInstance(command)).Execute(message);
        }
        List<View> list;
        if (views.TryGetValue(name, out list)) {
            // Looping over a copy lets a view register or remove itself inside OnMessage. A
            // destroyed view compares equal to null under Unity's ==, so it is skipped, though it
            // stays listed.
            foreach (View view in list.ToArray()) {
                if (view != null) view.OnMessage(message);
            }
        }
    }

    /// <summary>
    /// Adds the manager as a component of the object named GameManager, made when missing.
    /// </summary>
    public T AddManager<T>(string name) where T : Component {
        // GameObject.Find sees only active objects, so an inactive GameManager leads to a second
        // one. Each call adds another component, and reusing a name overwrites its entry.
        GameObject go = GameObject.Find("GameManager") ?? new GameObject("GameManager");
        T manager = go.AddComponent<T>();
        managers[name] = manager;
        return manager;
    }

    public void AddManager(string name, object manager) {
        managers[name] = manager;
    }

    public T GetManager<T>(string name) where T : class {
        object manager;
        if (!managers.TryGetValue(name, out manager)) return null;
        // A component Unity has destroyed still sits in the map; this check, through Unity's ==,
        // reports it as null instead of returning it.
        if (manager is UnityEngine.Object && (UnityEngine.Object)manager == null) return null;
        return manager as T;
    }

    /// <summary>
    /// Forgets the manager; a component is destroyed with it.
    /// </summary>
    public void RemoveManager(string name) {
        object manager;
        if (!managers.TryGetValue(name, out manager)) return;
        managers.Remove(name);
        Component component = manager as Component;
        if (component != null) UnityEngine.Object.Destroy(component);
    }
}

public class ControllerCommand {
    public virtual void Execute(IMessage message) {
    }
}

/// <summary>
/// A behaviour that takes messages from the facade and reaches the managers by name.
/// </summary>
public class View : MonoBehaviour {
    private LuaScriptMgr luaMgr;

    public Facade facade {
        get { return Facade.Instance; }
    }

    public virtual void OnMessage(IMessage message) {
    }

    protected void RegisterMessage(View view, List<string> messages) {
        facade.RegisterMessage(view, messages);
    }

    protected void RemoveMessage(View view, List<string> messages) {
        facade.RemoveMessage(view, messages);
    }

    protected LuaScriptMgr LuaManager {
        // Caches the first non-null lookup; a null result is not kept, so later reads look again.
        get { return luaMgr ?? (luaMgr = facade.GetManager<LuaScriptMgr>("LuaScriptMgr")); }
        set { luaMgr = value; }
    }

    protected ResourceManager ResManager {
        get { return facade.GetManager<ResourceManager>("ResourceManager"); }
    }

    protected NetworkManager NetManager {
        get { return facade.GetManager<NetworkManager>("NetworkManager"); }
    }

    protected ThreadManager ThreadManager {
        get { return facade.GetManager<ThreadManager>("ThreadManager"); }
    }
}
