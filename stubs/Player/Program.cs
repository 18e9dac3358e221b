// The host example: plays the engine's part. It sets the application folders and platform, makes
// the two scenes, loads LoadingScene, runs frames at AppConst.GameFrameRate, prints the log and the
// screen, and takes typed commands: click <path>, press <path>, release <path>, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The scenes of the game, as the host builds them.</summary>
public static class Scenes {
    public static void Register() {
        SceneManager.RegisterBuilder("LoadingScene", BuildLoadingScene);
        SceneManager.RegisterBuilder("EngineScene", () => new GameObject("UIRoot").AddComponent<UIRoot>());
    }

    static GameObject Child(GameObject parent, string path) {
        Transform t = parent.transform;
        foreach (string name in path.Split('/')) {
            Transform next = t.Find(name);
            if (next == null) {
                next = new GameObject(name).transform;
                next.SetParent(t, false);
            }
            t = next;
        }
        return t.gameObject;
    }

    /// <summary>The loading UI under a UIRoot, its two components, and the start object.</summary>
    static void BuildLoadingScene() {
        GameObject root = new GameObject("UIRoot");
        root.AddComponent<UIRoot>();
        Child(root, "loadingBar/msgBg/msgTxt").AddComponent<UILabel>();
        Child(root, "loadingBar/progressBar").AddComponent<UISlider>();
        Child(root, "loadingBar/progressBar/val").AddComponent<UILabel>();
        Child(root, "loadingBar/botBg");
        GameObject dialog = Child(root, "ConfirmDialog");
        dialog.SetActive(false);
        Child(root, "ConfirmDialog/msg").AddComponent<UILabel>();
        Child(root, "ConfirmDialog/bg/tbg/Label").AddComponent<UILabel>();
        Child(root, "ConfirmDialog/confirmBtn").AddComponent<UIEventListener>();
        Child(root, "ConfirmDialog/confirmBtn/val").AddComponent<UILabel>();
        dialog.AddComponent<ConfirmDialog>();
        root.AddComponent<Game.LoadingScene>();
        Child(root, "GameStart").AddComponent<GameStart>();
    }
}

public static class Program {
    static int Main(string[] args) {
        string here = AppDomain.CurrentDomain.BaseDirectory;
        Application.dataPath = Path.Combine(here, "Data");
        Application.persistentDataPath = Path.Combine(here, "Persistent");
        Application.streamingAssetsPath = Path.Combine(here, "StreamingAssets");
        double seconds = 0;
        for (int i = 0; i + 1 < args.Length; i += 2) {
            string v = args[i + 1];
            switch (args[i]) {
                case "--data": Application.dataPath = Path.GetFullPath(v); break;
                case "--persistent": Application.persistentDataPath = Path.GetFullPath(v); break;
                case "--streaming": Application.streamingAssetsPath = Path.GetFullPath(v); break;
                case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), v); break;
                case "--reachability":
                    Application.internetReachability = v == "none" ? NetworkReachability.NotReachable
                        : v == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "--seconds": seconds = double.Parse(v); break;
                default:
                    Console.Error.WriteLine("usage: Player.exe [--data DIR] [--persistent DIR] [--streaming DIR] [--platform Android|IPhonePlayer|WindowsPlayer|...] [--reachability wifi|carrier|none] [--seconds N]");
                    return 2;
            }
        }

        Queue<string> commands = new Queue<string>();
        new Thread(() => {
            string line;
            while ((line = Console.ReadLine()) != null) lock (commands) commands.Enqueue(line.Trim());
        }) { IsBackground = true }.Start();

        Scenes.Register();
        SceneManager.LoadScene("LoadingScene");
        float frame = 1f / SimpleFramework.AppConst.GameFrameRate;
        DateTime end = seconds > 0 ? DateTime.Now.AddSeconds(seconds) : DateTime.MaxValue;
        while (DateTime.Now < end) {
            string command = null;
            lock (commands) if (commands.Count > 0) command = commands.Dequeue();
            if (command == "quit") break;
            if (command != null) Run(command);
            // Each frame is handed the fixed time 1/GameFrameRate, however long the frame and the
            // sleep after it really took, unlike the Unity player, whose Time.deltaTime follows
            // the real time that passed.
            PlayerLoop.RunFrame(frame);
            Thread.Sleep((int)(frame * 1000));
        }
        PlayerLoop.Quit();
        return 0;
    }

    /// <summary>click, press and release send the toolkit's messages to the object at the path.</summary>
    static void Run(string command) {
        string[] parts = command.Split(new[] { ' ' }, 2);
        GameObject target = parts.Length == 2 ? GameObject.Find(parts[1]) : null;
        if (target == null) {
            Console.WriteLine("[Player] no active object for: " + command);
            return;
        }
        if (parts[0] == "click") target.SendMessage("OnClick");
        else if (parts[0] == "press") target.SendMessage("OnPress", true);
        else if (parts[0] == "release") target.SendMessage("OnPress", false);
        else Console.WriteLine("[Player] unknown command: " + command);
    }
}
