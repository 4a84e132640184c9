// The example host plays Unity's part for GameScene: it builds what the scene would hold, hands in the profile as the
// login scene would, runs frames, hands in keys, clicks, the toothbrush and the language, and tells what a player sees.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SimpleJSON;
using UIExtensions;

public class Host
{
    /// <summary>
    /// Seconds of game time in each frame, so "wait 1" runs 20 frames.
    /// </summary>
    public const float Step = 0.05f;
    public GameScene scene;
    public GameManager gameManager;
    public bool quit;
    /// <summary>
    /// Sum of the steps run so far, shown at the start of each State line.
    /// </summary>
    private float time;
    private UILabel lblInfo;
    private UILabel lblCount;
    private UILabel lblTimer;
    private UILabel lblScore;
    private GameObject starGrid;
    public TweenAlpha taWarning;
    private UIPanel panelPause;
    private UIPanel panelResult;

    // Arguments: --age N, --gender N, --lang CODE, --user ID, --offline, --url URL of the score server.
    // With neither age nor gender there is no profile.
    public Host(params string[] args)
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        for (int i = 0; i < args.Length; i++)
        {
            // Each option except --offline takes the next argument as its value, after its leading
            // dashes are cut: "--age 7 --offline" gives age "7" and offline "".
            options[args[i].TrimStart('-')] = args[i] == "--offline" ? "" : args[++i];
        }

        PlayerLoop.Reset();
        // Setting quit ends a wait early and stops Program's read loop.
        Application.quitting += () => quit = true;
        Application.internetReachability = options.ContainsKey("offline") ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        if (options.ContainsKey("url"))
        {
            DefineClass.PROJECT_URL = options["url"];
        }

        // The first Instance call makes the GameManager; lang and user_id fall back to "kr" and
        // "guest".
        gameManager = Singleton<GameManager>.Instance;
        gameManager.lang = options.ContainsKey("lang") ? options["lang"] : "kr";
        gameManager.user_id = options.ContainsKey("user") ? options["user"] : "guest";
        // userInfo stays null unless age or gender is given, and only given keys are stored: with
        // "--age 7" alone, gender reads as a blank value.
        if (options.ContainsKey("age") || options.ContainsKey("gender"))
        {
            gameManager.userInfo = new JSONClass();
            foreach (string key in new string[] { "age", "gender" })
            {
                if (options.ContainsKey(key))
                {
                    gameManager.userInfo[key] = options[key];
                }
            }
        }

        // Each colour becomes a cell prefab under "Prefabs/img" plus the colour plus "Cell" that
        // plays its lower-case animation, such as "Prefabs/imgBlueCell" playing "blue_cell".
        foreach (string color in new string[] { "Blue", "Green", "Orange", "Pink", "Purple" })
        {
            Spine.Unity.SkeletonAnimation cell = Make<Spine.Unity.SkeletonAnimation>("img" + color + "Cell", null);
            cell.AnimationName = color.ToLower() + "_cell";
            Resources.Add("Prefabs/img" + color + "Cell", cell.gameObject);
        }
        Resources.Add("Prefabs/Panel - BlackMask", Make<UIPanel>("Panel - BlackMask", null).gameObject);
        // The box's children follow the paths SceneClass.MessageBox looks up: lblMessage,
        // btnYes/lblCaption and btnNo/lblCaption.
        GameObject box = Make<UIPanel>("MessageBox", null).gameObject;
        Make<UILabel>("lblMessage", box.transform);
        Make<UILabel>("lblCaption", Make<UIPanel>("btnYes", box.transform).transform);
        Make<UILabel>("lblCaption", Make<UIPanel>("btnNo", box.transform).transform);
        Resources.Add("Prefabs/MessageBox", box);

        UIPanel panelStart = Make<UIPanel>("panelStart", null);
        Make<Spine.Unity.SkeletonAnimation>("saReady", panelStart.transform);
        UIPanel panelGuide = Make<UIPanel>("panelGuide", null);
        Make<Spine.Unity.SkeletonAnimation>("imgChar", panelGuide.transform).gameObject.AddComponent<TweenPosition>().enabled = false;
        Make<Spine.Unity.SkeletonAnimation>("imgCharOutside", panelGuide.transform);
        // Each area's point gets a Cells child and, apart from Tongue, a brush with disabled
        // TweenPositions: three for the Inner areas and one for the rest.
        foreach (string area in new string[] { "OuterBottom", "OuterTop", "InnerTop", "InnerBottom", "FrontBottomLeft", "FrontBottomRight", "FrontTopLeft", "FrontTopRight", "Tongue" })
        {
            Transform point = Make<UIPanel>("imgPoint_" + area, panelGuide.transform).transform;
            Make<UIPanel>("Cells", point);
            if (area != "Tongue")
            {
                GameObject brush = Make<Spine.Unity.SkeletonAnimation>("imgBrush", point).gameObject;
                for (int i = 0; i < (area.StartsWith("Inner") ? 3 : 1); i++)
                {
                    brush.AddComponent<TweenPosition>().enabled = false;
                }
            }
        }

        UIPanel panelUI = Make<UIPanel>("panelUI", null);
        lblInfo = Make<UILabel>("lblInfo", panelUI.transform);
        // lblCount sits under lblInfo and lblTimer under imgClock.
        lblCount = Make<UILabel>("lblCount", lblInfo.transform);
        Make<UISprite>("imgBrush", lblInfo.transform);
        lblTimer = Make<UILabel>("lblTimer", Make<UISprite>("imgClock", panelUI.transform).transform);
        Make<UISprite>("imgScoreBar", panelUI.transform);
        panelPause = Make<UIPanel>("panelPause", null);
        UIPanel panelGargle = Make<UIPanel>("panelGargle", null);
        panelResult = Make<UIPanel>("panelResult", null);
        // GameResultPanel.Init finds the lblScore child made on the next line by its name.
        panelResult.gameObject.AddComponent<GameResultPanel>();
        lblScore = Make<UILabel>("lblScore", panelResult.transform);
        starGrid = Make<UIPanel>("starGrid", null).gameObject;
        // All 18 stars start hidden; State counts the ones that have been switched on.
        for (int i = 0; i < 18; i++)
        {
            Make<Spine.Unity.SkeletonAnimation>("imgStar" + i, starGrid.transform).gameObject.SetActive(false);
        }
        taWarning = Make<TweenAlpha>("taWarning", null);
        taWarning.gameObject.AddComponent<UISprite>();
        // These start hidden, so State reports pause, the result and the warning only once the
        // scene switches them on.
        foreach (Component hidden in new Component[] { panelPause, panelGargle, panelResult, taWarning })
        {
            hidden.gameObject.SetActive(false);
        }

        // Scene loading sets the public and [SerializeField] fields.
        scene = Make<GameScene>("GameScene", null);
        // Pairs of a GameScene field name and the object to put in it, set by reflection whether
        // the field is public or not.
        object[] fields = { "panelStart", panelStart, "panelGuide", panelGuide, "panelUI", panelUI, "panelPause", panelPause, "panelGargle", panelGargle, "panelResult", panelResult, "starGrid", starGrid, "taWarning", taWarning };
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(GameScene).GetField((string)fields[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(scene, fields[i + 1]);
        }
    }

    /// <summary>
    /// Makes a GameObject of that name under the parent, or at the root when the parent is null,
    /// and returns the new T on it.
    /// </summary>
    private static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj.AddComponent<T>();
    }

    // Commands: wait SECONDS, key A, click METHOD, drop (the toothbrush loses its connection), lang CODE.
    public string Run(string command)
    {
        string[] words = command.Split(' ');
        switch (words[0])
        {
            case "wait":
                // The seconds are parsed in the invariant culture and rounded to whole frames:
                // "wait 1.5" runs 30 frames.
                int frames = (int)System.Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step);
                for (int i = 0; i < frames && !quit; i++)
                {
                    Frame();
                }
                break;
            case "key":
                // The word must be a KeyCode name, such as "key Escape"; one frame then runs so
                // the scene can see the press.
                PlayerLoop.PressKey((KeyCode)System.Enum.Parse(typeof(KeyCode), words[1]));
                Frame();
                break;
            case "click":
                // Calls a public parameterless GameScene method by name as a button would; "click
                // btnYes_Click" answers an open message box. No frame runs, so the waiting
                // coroutine sees the answer on the next wait.
                new EventDelegate(scene, words[1]).Execute();
                break;
            case "drop":
                // The toothbrush reports false through ConnectionChanged, which GameManager wired
                // to BluetoothManager.OnConnectionChanged, so isConnected turns false.
                gameManager.bdBluetooth.DisconnectDevice();
                break;
            case "lang":
                // Reloads the text database from that language's file, or from the root file where
                // there is none.
                gameManager.languageManager.ChangeLanguage(words[1]);
                break;
            default:
                // An unknown command changes nothing and returns no state.
                return "unknown command: " + command;
        }
        return State();
    }

    private void Frame()
    {
        // One player-loop frame of Step seconds, then the clock shown by State moves on.
        PlayerLoop.RunFrame(Step);
        time += Step;
    }

    /// <summary>
    /// Builds one line from what a player would see: the time to two decimals in six places, such
    /// as "[  1.50s]", then the step, labels, lit stars, warning, popups and any result.
    /// </summary>
    public string State()
    {
        int stars = 0;
        for (int i = 0; i < starGrid.transform.childCount; i++)
        {
            stars += starGrid.transform.GetChild(i).gameObject.activeSelf ? 1 : 0;
        }
        List<string> popups = new List<string>();
        if (panelPause.gameObject.activeSelf)
        {
            popups.Add("pause");
        }
        // Instantiated message boxes carry the "(Clone)" suffix; their captions read "yes/no", or
        // only the yes caption when btnNo is hidden, as for MB_OK.
        foreach (UIPanel box in Object.FindObjectsOfType<UIPanel>())
        {
            if (box.gameObject.name == "MessageBox(Clone)")
            {
                string captions = Text(box, "btnYes/lblCaption") + (box.transform.Find("btnNo").gameObject.activeSelf ? "/" + Text(box, "btnNo/lblCaption") : "");
                popups.Add("message \"" + Text(box, "lblMessage") + "\" [" + captions + "]");
            }
        }
        // The result part is added only while panelResult is active.
        return string.Format(CultureInfo.InvariantCulture, "[{0,6:F2}s] step {1} | {2} | timer {3} | count {4} | stars {5} | warning {6} | popups: {7}{8}",
            time, scene.curStep, lblInfo.text, lblTimer.text, lblCount.text, stars, taWarning.gameObject.activeSelf ? "on" : "off",
            popups.Count > 0 ? string.Join(", ", popups) : "none", panelResult.gameObject.activeSelf ? " | result " + lblScore.text : "");
    }

    /// <summary>
    /// The path is relative to obj, such as "btnYes/lblCaption".
    /// </summary>
    private static string Text(Component obj, string path)
    {
        return obj.transform.Find(path).GetComponent<UILabel>().text;
    }
}
