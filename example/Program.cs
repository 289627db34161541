/*
 * Starts the game as its host would: registers the scene builders, loads Logo and runs frames,
 * reading typed commands from standard input, one a line. Prints one line an event (a scene
 * loaded, a window shown or hidden, the game state, a URL opened, an ad shown or closed, quit), the
 * answers to show, an error line for each exception a script threw, and the engine's log only with
 * --verbose. Ends when the game quits or the input ends.
 * Options (or the environment variables SERVER_TIME_URL, PAY_CHANNEL, GAME_LANGUAGE): --url, --pay,
 * --lang, --verbose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main reads the options, registers the scene builders, loads Logo and then loops: each typed line
/// goes through Do, which acts on the engine and usually advances time with Run. Run steps
/// EngineHost one Dt frame at a time and calls Report after every frame. Report compares the scene,
/// open windows, game state, URL and ad with the values kept in the static s_ fields and prints
/// only what changed. Button calls and settings toggles are queued with EngineHost.QueueInput and
/// happen inside the next frame, so their commands run at least one frame afterwards.
/// </summary>
public static class Program
{
    /// <summary>
    /// The fixed frame length: "wait 1" runs 20 frames, and every acting command runs at least one
    /// so queued input takes effect.
    /// </summary>
    const float Dt = 0.05f;
    const string Usage = "commands: wait <seconds> | click <Component>.<Method> [args] | tap <x> <y> [button] | press <x> <y> [button]"
        + " | release | key <KeyCode> | gui <button text> | add <Component> | closead | settings | background | foreground | show | quit";

    /// <summary>
    /// What Report last printed; a null s_Ad means no ad was on screen.
    /// </summary>
    static string s_Scene, s_State, s_Url, s_Ad;
    static HashSet<string> s_Windows = new HashSet<string>();

    public static int Main(string[] args)
    {
        // Environment variables give the starting values; command-line options read afterwards
        // override them.
        string url = Environment.GetEnvironmentVariable("SERVER_TIME_URL") ?? Scenes.DefaultServerTimeUrl;
        string pay = Environment.GetEnvironmentVariable("PAY_CHANNEL") ?? Scenes.PayChannel.ToString();
        string lang = Environment.GetEnvironmentVariable("GAME_LANGUAGE") ?? Scenes.Language.ToString();
        // An option that takes a value consumes the next argument with ++i; a value option given
        // last, with nothing after it, falls through to the usage text and exit code 2.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--verbose")
                EngineHost.Verbose = true;
            else if (args[i] == "--url" && i + 1 < args.Length)
                url = args[++i];
            else if (args[i] == "--pay" && i + 1 < args.Length)
                pay = args[++i];
            else if (args[i] == "--lang" && i + 1 < args.Length)
                lang = args[++i];
            else
            {
                Console.WriteLine("usage: Example [--verbose] [--url <server time URL>] [--pay <PAY_CHANNEL>] [--lang English|Chinese]\n" + Usage);
                return 2;
            }
        }
        // Both enum names are parsed ignoring case, so "--lang chinese" matches as well as "--lang
        // Chinese".
        Scenes.Register(url, (PAY_CHANNEL)Enum.Parse(typeof(PAY_CHANNEL), pay, true), (LANGUAGE_TYPE)Enum.Parse(typeof(LANGUAGE_TYPE), lang, true));
        Application.LoadLevel("Logo");
        // s_Scene starts null, so this first Report always prints the scene line for the loaded
        // level.
        Report();
        string line;
        // isQuit is checked before reading, so a quit caused by the previous command stops the
        // loop without waiting for input.
        while (!Application.isQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            // Echoing the command keeps each command ahead of the event lines it causes.
            Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            // A failing command prints one error line and the loop goes on; Report still runs, so
            // events from frames before the throw are shown.
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Error(e);
            }
            Report();
        }
        return 0;
    }

    static void Error(Exception e)
    {
        // Reflection calls wrap a script's exception; unwrapping shows the script's own type and
        // message.
        if (e is TargetInvocationException && e.InnerException != null)
            e = e.InnerException;
        // Only the top stack frame is kept; with no stack trace the parenthesised part is left
        // out.
        string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
        Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
    }

    static void Do(string line)
    {
        // A null separator splits on any whitespace and drops empty entries, so "wait   2" works;
        // a command missing an argument throws IndexOutOfRangeException and is reported.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait": Run(Number(w[1])); break;
            case "click": Click(w[1], w.Skip(2).ToArray()); Run(Dt); break;
            // A tap presses and releases only with the left button; other buttons are down for a
            // single frame and need no release.
            case "tap": if (Press(w) == 0) { EngineHost.MouseUp(); Run(Dt); } break;
            case "press": Press(w); break;
            case "release": EngineHost.MouseUp(); Run(Dt); break;
            case "key": EngineHost.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Run(Dt); break;
            // The rest of the line after "gui" is the button text, so it may contain spaces.
            case "gui": EngineHost.ClickGui(line.Substring(3).Trim()); Run(Dt); break;
            case "add": Add(w[1]); Run(Dt); break;
            case "closead": ChartboostSDK.Chartboost.hostCloseAd(); Run(Dt); break;
            case "settings": Settings(); Run(Dt); break;
            // Going to background runs no frame; coming back runs one.
            case "background": EngineHost.Background(true); break;
            case "foreground": EngineHost.Background(false); Run(Dt); break;
            case "show": Show(); break;
            default: Console.WriteLine(Usage); break;
        }
    }

    static void Run(float seconds)
    {
        // The 1e-4 tolerance stops float rounding from adding an extra frame: for "wait 0.1", t is
        // 0 and then 0.05, giving two frames. "wait 0" runs none, and a quit ends the wait early.
        for (float t = 0; t < seconds - 1e-4f && !Application.isQuit; t += Dt)
        {
            EngineHost.Frame(Dt);
            Report();
        }
    }

    static float Number(string s)
    {
        // The invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Vector3 ScreenPoint(string[] w)
    {
        // Coordinates are world units at z 0, turned into the screen position the mouse input
        // expects.
        return Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), Number(w[2]), 0));
    }

    // A mouse button (0 left, the default; 1 right and 2 middle are down for one frame) pressed at x, y;
    // returns the button.
    static int Press(string[] w)
    {
        int button = w.Length > 3 ? int.Parse(w[3]) : 0;
        if (button == 0)
            EngineHost.MouseDown(ScreenPoint(w));
        else
            EngineHost.MouseButtonDown(button, ScreenPoint(w));
        Run(Dt);
        return button;
    }

    // The settings button in Main: its play-tween toggles the settings panel's tween.
    static void Settings()
    {
        MainGameUIController menu = Scenes.Get<MainGameUIController>();
        if (menu == null)
            throw new ArgumentException("no settings button in this scene");
        // The toggle is queued, so the panel starts moving in the frame Do runs next.
        EngineHost.QueueInput(menu.m_TweenPos.Toggle);
    }

    static Type ScriptType(string name)
    {
        // The game's assembly is searched first, then the host's own, so host components can also
        // be named.
        Type t = Inspector.GameAssembly.GetType(name) ?? typeof(Scenes).Assembly.GetType(name);
        if (t == null)
            throw new ArgumentException("no component " + name);
        return t;
    }

    // A button press: the method of the first active such component, its arguments parsed by type,
    // called inside the next frame.
    static void Click(string target, string[] args)
    {
        // The last dot divides class and method; with no dot, dot is -1 and Substring throws,
        // which is reported as an error.
        int dot = target.LastIndexOf('.');
        Type t = ScriptType(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        Component c = Scenes.Find(t);
        if (c == null)
            throw new ArgumentException("no " + t.Name + " in the scene");
        // The first method with this name and argument count wins, so overloads of equal count
        // cannot be told apart.
        MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
        if (m == null)
            throw new ArgumentException("no " + t.Name + "." + name + " taking " + args.Length + " arguments");
        // Arguments are converted now, so a bad argument fails before anything is queued.
        object[] values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
        EngineHost.QueueInput(() =>
        {
            // DoNotWrapExceptions lets the script's own exception leave the call; an IEnumerator
            // result is started as a coroutine on the component, and any other return value is
            // printed after "= ".
            object result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, values, null);
            if (result is IEnumerator)
                ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
            else if (m.ReturnType != typeof(void))
                Console.WriteLine("= " + result);
        });
    }

    static object Parse(string s, Type t)
    {
        if (t.IsEnum)
            return Enum.Parse(t, s, true);
        // ChangeType covers strings and primitive types such as int, float and bool, parsed with
        // the invariant culture.
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // A debug overlay (ShowFPS, DeleteAllProfile, ...) put into the scene, its fields filled.
    static void Add(string name)
    {
        // The object stays inactive until its references are filled and it is listed in
        // Components, so its Awake on SetActive(true) sees them and Find can reach it.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<Animator>();
        Component c = go.AddComponent(ScriptType(name));
        Scenes.Components.Add(c);
        Inspector.Fill(c, Scenes.Named);
        go.SetActive(true);
    }

    // Prints what changed since the last call: errors, scene, windows, game state, opened URL, quit.
    static void Report()
    {
        // Errors the engine collected during the frames are printed once, then cleared.
        foreach (Exception e in EngineHost.Errors)
            Error(e);
        EngineHost.Errors.Clear();
        if (s_Scene != Application.loadedLevelName)
            Console.WriteLine("scene " + (s_Scene = Application.loadedLevelName));
        // Set differences in both directions give the windows newly shown and those newly hidden.
        HashSet<string> windows = new HashSet<string>(ActiveWindows());
        foreach (string w in windows.Except(s_Windows))
            Console.WriteLine("open " + w);
        foreach (string w in s_Windows.Except(windows))
            Console.WriteLine("close " + w);
        s_Windows = windows;
        string state = GameState();
        // The assignment inside the condition records every change, but a change to null, such as
        // leaving Game, prints nothing; the URL check below works the same way.
        if (state != s_State && (s_State = state) != null)
            Console.WriteLine("state " + state);
        if (Application.lastURL != s_Url && (s_Url = Application.lastURL) != null)
            Console.WriteLine("url " + s_Url);
        // Every change is printed, including a change to null, which prints "ad closed".
        if (ChartboostSDK.Chartboost.hostAdOnScreen != s_Ad)
            Console.WriteLine((s_Ad = ChartboostSDK.Chartboost.hostAdOnScreen) == null ? "ad closed" : "ad " + s_Ad);
        if (Application.isQuit)
            Console.WriteLine("quit");
    }

    static IEnumerable<string> ActiveWindows()
    {
        // Placeholders destroyed with an earlier scene compare equal to null under Unity's rules
        // and are dropped here.
        Inspector.Windows.RemoveWhere(go => go == null);
        return Inspector.Windows.Where(go => go.activeInHierarchy).Select(go => go.name).OrderBy(n => n);
    }

    static string GameState()
    {
        // The state exists only in the Game scene while GameRunningData has an instance.
        if (Application.loadedLevelName != "Game" || GameRunningData.m_pInstance == null)
            return null;
        return GameRunningData.m_pInstance.m_GameState.ToString();
    }

    static void Show()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        Console.WriteLine("scene " + Application.loadedLevelName + "  timeScale " + Time.timeScale + "  time " + Time.time.ToString("f2"));
        if (d != null)
        {
            // Item types beyond the length of m_ItemNums, or all of them when it is null, show 0.
            Console.WriteLine("candy " + d.m_nCandyNums + "  gems " + d.m_nGemNums + "  items "
                + string.Join(" ", Enum.GetNames(typeof(ITEM_TYPE)).Select((n, i) => n + "=" + (d.m_ItemNums != null && i < d.m_ItemNums.Length ? d.m_ItemNums[i] : 0)))
                + "  login day " + d.m_nCurrentDay + (d.m_bIsGot ? " (claimed)" : " (not claimed)"));
            Console.WriteLine("level " + d.m_nCurrentSelectLevel + (d.m_bIsSurvivalMode ? " (survival)" : "") + "  state " + d.m_GameState);
        }
        if (Application.loadedLevelName == "Game")
        {
            Console.WriteLine("score " + Score.m_pInstance.m_nCurrentScore + "  combo " + Score.m_pInstance.m_nComboCount
                + "  wave " + LevelManager.m_pInstance.m_nCurrentWave
                + (FenceMgr.m_pInstance.m_CurrentFenceScript != null ? "  fence HP " + FenceMgr.m_pInstance.GetCurrentHP() : "")
                + "  drops " + DropItemManager.m_pInstance.m_DropItemAlive.Count);
            // Each zombie's state prints as its class name without "EnemyState".
            foreach (GameObject z in EnemyManager.m_pInstance.m_EnemyAlive)
            {
                ZombieBase s = z.GetComponent<ZombieBase>();
                Console.WriteLine("zombie " + z.name + " at " + z.transform.position.x.ToString("f2", CultureInfo.InvariantCulture)
                    + " " + z.transform.position.y.ToString("f2", CultureInfo.InvariantCulture)
                    + (s.m_pState != null ? " " + s.m_pState.GetType().Name.Replace("EnemyState", "") : ""));
            }
        }
        Console.WriteLine("windows: " + string.Join(", ", ActiveWindows()));
        GameObject panel;
        if (Scenes.Named.TryGetValue("m_SetPanel", out panel) && panel != null)
            Console.WriteLine("settings panel at y " + panel.transform.localPosition.y + (panel.transform.localPosition.y > 0 ? " (open)" : " (closed)"));
        foreach (KeyValuePair<string, GameObject> kv in Scenes.Named.OrderBy(kv => kv.Key))
        {
            // Entries in Named may belong to destroyed objects, hence the null checks.
            UILabel label = kv.Value != null ? kv.Value.GetComponent<UILabel>() : null;
            if (label != null && !string.IsNullOrEmpty(label.text))
                Console.WriteLine("label " + kv.Key + ": " + label.text.Replace("\n", " | "));
            UISprite sprite = kv.Value != null ? kv.Value.GetComponent<UISprite>() : null;
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
                Console.WriteLine("sprite " + kv.Key + ": " + sprite.spriteName);
        }
        if (EngineHost.Drawn.Count > 0)
            Console.WriteLine("gui: " + string.Join(" | ", EngineHost.Drawn).Replace("\n", " "));
        if (Application.lastURL != null)
            Console.WriteLine("url " + Application.lastURL);
    }
}
