// The console host: stands in for the Unity player. It builds the objects that the game's two
// scenes hold, runs frames, and takes typed commands on standard input (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static string sceneFolder = Path.Combine(AppContext.BaseDirectory, "Scene");

    static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs": EngineHost.PersistentDataPath = args[i + 1]; break;
                case "--lang": EngineHost.SystemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1]); break;
                case "--server": EngineHost.ServerRoot = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        // the player runs in its own folder, where Loading finds the map pieces
        EngineHost.PersistentDataPath = Path.GetFullPath(EngineHost.PersistentDataPath);
        EngineHost.ServerRoot = Path.GetFullPath(EngineHost.ServerRoot);
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        EngineHost.RegisterScene(0, BuildLoadScene);
        EngineHost.RegisterScene(1, BuildMainScene);
        SceneManager.LoadScene(0);
        EngineHost.Step();

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (line == "quit")
            {
                break;
            }
            Execute(line);
        }
        // the player closes: the game saves what it keeps across starts
        EngineHost.Broadcast("OnApplicationQuit");
        return 0;
    }

    /// <summary>
    /// Runs one command, then the frames that follow it.
    /// </summary>
    static void Execute(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "tap":
                GameObject go = FindTappable(arg);
                if (go == null)
                {
                    Console.WriteLine("tap: no active object named " + arg);
                    return;
                }
                UICamera.Tap(go);
                EngineHost.Step();
                break;
            case "touch":
                EngineHost.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
                EngineHost.Run(2 / 60f);
                break;
            case "key":
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                EngineHost.Step();
                break;
            case "wait":
                EngineHost.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                break;
        }
    }

    /// <summary>
    /// The active object named name, or at the end of a path of names ("lvl_1_2/lvlBtn"); one
    /// that takes taps (a collider) first, the newest of them. A name may give the object's place
    /// among its same-named siblings, from 1: "Gift_item[1]/Gift_item_btn".
    /// </summary>
    static GameObject FindTappable(string name)
    {
        string[] path = name.Split('/');
        GameObject found = null;
        foreach (GameObject go in EngineHost.AllObjects())
        {
            if (!go.activeInHierarchy || !EndsWithPath(go.transform, path))
            {
                continue;
            }
            if (found == null || go.GetComponent<Collider>() != null)
            {
                found = go;
            }
        }
        return found;
    }

    static bool EndsWithPath(Transform t, string[] path)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || (t.name != path[i] && t.name + "[" + Place(t) + "]" != path[i]))
            {
                return false;
            }
        }
        return true;
    }

    static int Place(Transform t)
    {
        int place = 1;
        for (int i = 0; t.parent != null && t.parent.GetChild(i) != t; i++)
        {
            if (t.parent.GetChild(i).name == t.name)
            {
                place++;
            }
        }
        return place;
    }

    /// <summary>
    /// The open views, then every active label with its text, in hierarchy order.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("views: " + string.Join(", ", ZEntity<ZViewSystemManager>.GetEntity().GetOpenedViews()));
        foreach (GameObject go in EngineHost.AllObjects())
        {
            if (go.transform.parent == null)
            {
                ShowLabels(go.transform, sb);
            }
        }
        return sb.ToString();
    }

    static void ShowLabels(Transform t, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
        {
            sb.AppendLine("  " + t.name + ": " + label.text.Replace("\n", "\\n"));
        }
        foreach (Transform child in t)
        {
            ShowLabels(child, sb);
        }
    }

    static GameObject AddLayout(string file, Transform parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(EngineHost.LoadLayout(Path.Combine(sceneFolder, file + ".prefab")));
        go.name = file;
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    static UILabel AddLabel(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<UILabel>();
    }

    /// <summary>
    /// Scene 0: the boot scene with the SDK objects that live across scene loads.
    /// </summary>
    static void BuildLoadScene()
    {
        new GameObject("MapPrefabRoot");
        new GameObject("EffectPrefabRoot");
        new GameObject("UmengUtils").AddComponent<UmengUtils>();
        new GameObject("MimoSdkEvents").AddComponent<MimoSdkEvents>();
        new GameObject("BoxManager").AddComponent<BoxManager>();
        GameObject load = new GameObject("LoadScene");
        UILabel progress = AddLabel(load, "lblProgress");
        load.AddComponent<LoadScene>().lblProgress = progress;
    }

    /// <summary>
    /// Scene 1: cameras, the UI root with the scene's screens, GameLauncher, Loading and the game's managers.
    /// </summary>
    static void BuildMainScene()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        Camera camera = mainCamera.AddComponent<Camera>();
        camera.orthographic = true;
        GameObject innerCamera = new GameObject("Camera");
        innerCamera.transform.SetParent(mainCamera.transform, false);
        innerCamera.AddComponent<Camera>().enabled = false;

        GameObject launcherObject = new GameObject("GameLauncher");
        GameObject uiRoot = AddLayout("UIRoot", launcherObject.transform);
        // the UI lies apart from the play area, as its own layer would keep it from the role's physics
        uiRoot.transform.position = new Vector3(10000, 0, 0);
        GameObject mainUI = AddLayout("mainUI", uiRoot.transform);
        GameObject levelUI = AddLayout("levelUI", uiRoot.transform);
        GameObject shopUI = AddLayout("shopUI", uiRoot.transform);
        GameObject roleUI = AddLayout("roleUI", uiRoot.transform);
        GameObject scoreUI = AddLayout("scoreUI", uiRoot.transform);
        GameObject rolePanelUI = AddLayout("rolePanelUI", uiRoot.transform);
        GameLauncher launcher = launcherObject.AddComponent<GameLauncher>();
        launcher.m_uiRoot = uiRoot;
        launcher.mainUI = mainUI;
        launcher.levelUI = levelUI;
        launcher.shopUI = shopUI;
        launcher.roleUI = roleUI;
        launcher.scoreUI = scoreUI;
        launcher.rolePanelUI = rolePanelUI.GetComponent<UIPanel>();
        launcher.fatigueController = launcherObject.AddComponent<FatigueController>();
        // no network time here: the device clock is the game's time
        launcher.isLocalTime = true;
        LocalTime.Init();

        new GameObject("PoolManager").AddComponent<PoolManager>();
        new GameObject("TutorialManager").AddComponent<TutorialManager>();
        new GameObject("WWW_JsonData").AddComponent<WWW_JsonData>();
        new GameObject("WWW_IAP").AddComponent<WWW_IAP>();

        GameObject loading = new GameObject("Loading");
        UILabel progress = AddLabel(loading, "lblProgress");
        loading.AddComponent<Loading>().lblProgress = progress;
    }
}
