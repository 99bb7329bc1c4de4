// The host: plays Unity's part for the game and no more. It registers the scene builders, loads the
// club scene, runs frames and reads typed commands from standard input or from a file.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        GameHost.Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!GameHost.Run(line, Console.Out))
            {
                break;
            }
        }
        return 0;
    }
}

public static class GameHost
{
    /// <summary>
    /// Registers every scene's builder and loads the club scene, as the player would see the game start.
    /// </summary>
    public static void Start()
    {
        EngineLoop.RegisterScene(2, BuildClubScene);
        EngineLoop.RegisterScene(3, () => FightSceneStart.Build(3));
        EngineLoop.RegisterScene(4, () => FightSceneStart.Build(4));
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        EngineLoop.Frame();
    }

    /// <summary>
    /// The club scene holds the menu's start script with its boxer positions and its two cameras.
    /// </summary>
    private static void BuildClubScene()
    {
        GameObject root = new GameObject("MainMenuStartIn");
        root.SetActive(false);
        MainMenuStartIn startIn = root.AddComponent<MainMenuStartIn>();
        startIn.BoxerMainPos = NewChild(root, "BoxerMainPos", new Vector3(0, 0, 0));
        startIn.BoxerBluePos = NewChild(root, "BoxerBluePos", new Vector3(-1, 0, 0));
        startIn.BoxerRedPos = NewChild(root, "BoxerRedPos", new Vector3(1, 0, 0));
        startIn.CameraMain = NewChild(root, "CameraMain", new Vector3(0, 1, -5)).gameObject.AddComponent<Camera>();
        // The menu camera carries the view clips that MainMenuCamera plays; clips are art, so they are blank.
        Animation cameraAnim = startIn.CameraMain.gameObject.AddComponent<Animation>();
        cameraAnim.AddClip(new AnimationClip(), "MainMenuCamera_ShowView");
        cameraAnim.AddClip(new AnimationClip(), "MainMenuCamera_BackOriginalView");
        startIn.CameraReady = NewChild(root, "CameraReady", new Vector3(0, 1, -3)).gameObject.AddComponent<Camera>();
        startIn.CameraReady.targetTexture = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.Default, RenderTextureReadWrite.Default);
        root.SetActive(true);
    }

    private static Transform NewChild(GameObject parent, string name, Vector3 position)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent.transform);
        child.localPosition = position;
        return child;
    }

    /// <summary>
    /// Runs one command line; false once the player quits.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    EngineLoop.Frame();
                }
                break;
            case "wait":
                EngineLoop.Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "click":
                GameObject button = EngineLoop.FindPath(CanvasName + "/" + words[1]);
                if (button == null || !EngineLoop.Click(button))
                {
                    output.WriteLine("ignored: click " + words[1]);
                }
                EngineLoop.Frame();
                break;
            case "type":
                GameObject field = EngineLoop.FindPath(CanvasName + "/" + words[1]);
                InputField inputField = null;
                if (field != null)
                {
                    field.TryGetComponent(out inputField);
                }
                if (inputField == null || !field.activeInHierarchy)
                {
                    output.WriteLine("ignored: type " + words[1]);
                    break;
                }
                inputField.text = words.Length > 2 ? words[2] : "";
                EngineLoop.Frame();
                break;
            case "key":
                EngineLoop.PressKey(ParseKey(words[1]));
                EngineLoop.Frame();
                EngineLoop.Frame();
                break;
            case "hold":
                EngineLoop.HoldKey(ParseKey(words[1]));
                EngineLoop.Frame();
                break;
            case "release":
                EngineLoop.ReleaseKey(ParseKey(words[1]));
                EngineLoop.Frame();
                break;
            case "touch":
                string[] paths = words[1 ..].SelectMany(w => w.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
                GameObject trigger = EngineLoop.FindPath(paths[0]);
                GameObject other = EngineLoop.FindPath(paths[1]);
                if (trigger == null || other == null)
                {
                    output.WriteLine("ignored: touch " + string.Join(" ", paths));
                    break;
                }
                EngineLoop.Touch(trigger, other);
                EngineLoop.Frame();
                break;
            case "focus":
                EngineLoop.Focus(bool.Parse(words[1]));
                EngineLoop.Frame();
                break;
            case "show":
                output.Write(Show());
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    private const string CanvasName = "UICanvas";

    private static KeyCode ParseKey(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    /// <summary>
    /// What the player sees: each visible dialog's active texts with their paths, then the club's figures.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        GameObject canvas = EngineLoop.FindPath(CanvasName);
        for (int i = 0; canvas != null && i < canvas.transform.childCount; i++)
        {
            // A dialog is hidden through its CanvasGroup, as BaseDialog does; clips that fade one in are blank here.
            Transform panel = canvas.transform.GetChild(i);
            CanvasGroup group;
            if (panel.gameObject.activeSelf && panel.TryGetComponent(out group) && (group.alpha > 0 || group.blocksRaycasts))
            {
                sb.AppendLine("[" + panel.name + "]");
                AppendTexts(panel, panel.name, sb);
            }
        }
        if (SaveDataManager.Instance.IsCreatedClub)
        {
            SaveDataManager save = SaveDataManager.Instance;
            sb.AppendLine(string.Format("money {0} | energy {1} | club {2} level {3} | score {4}",
                save.Money, save.Energy, save.CurClubName, save.CurClubLv, save.CurClubScore));
        }
        return sb.ToString();
    }

    private static void AppendTexts(Transform tran, string path, StringBuilder sb)
    {
        if (!tran.gameObject.activeSelf)
        {
            return;
        }
        CanvasGroup group;
        tran.TryGetComponent(out group);
        // A panel faded in by its clip shows; clips are blank here, so one that takes clicks counts as shown too.
        if (group != null && group.alpha <= 0 && !group.blocksRaycasts)
        {
            return;
        }
        Text text;
        tran.TryGetComponent(out text);
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            sb.AppendLine("  " + path + ": " + text.text.Replace("\n", " / "));
        }
        for (int i = 0; i < tran.childCount; i++)
        {
            Transform child = tran.GetChild(i);
            AppendTexts(child, path + "/" + child.name, sb);
        }
    }
}
