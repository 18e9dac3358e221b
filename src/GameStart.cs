using UnityEngine;
using SimpleFramework.Manager;

/// <summary>
/// The start: the loading scene holds this object. It routes the network message to
/// SocketCommand and adds the managers, GameManager last, which begins the loading flow.
/// </summary>
public class GameStart : MonoBehaviour {
    void Start() {
        Facade facade = Facade.Instance;
        facade.RegisterCommand(NetworkManager.DispatchMessage, typeof(SocketCommand));
        facade.AddManager("LuaScriptMgr", new LuaScriptMgr());
        facade.AddManager<PanelManager>("PanelManager");
        facade.AddManager<MusicManager>("MusicManager");
        facade.AddManager<TimerManager>("TimeManager");
        facade.AddManager<NetworkManager>("NetworkManager");
        facade.AddManager<ResourceManager>("ResourceManager");
        facade.AddManager<ThreadManager>("ThreadManager");
        facade.AddManager<cn.sharesdk.unity3d.ShareSDK>("ShareSDK");
        facade.AddManager<PlatformSDKManager>("PlatformSDKManager");
        facade.AddManager<GameManager>("GameManager");
    }
}
