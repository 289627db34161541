/*
 * The host's part of the game's three scenes (Unity's scene and prefab files are not in the
 * sources; art is a blank placeholder). Each builder creates its scene's objects with the
 * components the scripts expect, fills their unassigned inspector references by Inspector's one
 * rule, makes the prefabs the managers instantiate, ties the animation events to the Animators
 * (Clips) and then activates everything, so that every Awake runs before any Start, as in Unity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public const string DefaultServerTimeUrl = "http://127.0.0.1:8765/plugin/servertime.php";
    public static string ServerTimeUrl = DefaultServerTimeUrl;
    public static PAY_CHANNEL PayChannel = PAY_CHANNEL.PC_MM_WEAK;
    public static LANGUAGE_TYPE Language = LANGUAGE_TYPE.ENGLISH;

    // Components the builders added to scene objects (prefabs excluded), for the host's lookups.
    public static readonly List<Component> Components = new List<Component>();

    // The loaded scene's named objects: explicit ones and the placeholders, by field name.
    public static Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

    static List<GameObject> s_Built = new List<GameObject>();
    static HashSet<GameObject> s_Hidden = new HashSet<GameObject>();
    static List<Component> s_New = new List<Component>();

    static readonly Type[] PersistentObjects = {
        typeof(GameRunningData), typeof(SwitchController), typeof(LocalizationController), typeof(ServerTime),
        typeof(PGIAPManager), typeof(MusicController), typeof(PersistSoundController),
    };

    static readonly Type[] MainObjects = {
        typeof(EveryDayUIController), typeof(EveryDayLogin), typeof(MainGameUIController), typeof(ShopUIController),
        typeof(UpgradeUIController), typeof(CurrencyUIController), typeof(AchievementUIController),
        typeof(HelpUIController), typeof(VolumeController), typeof(MainSceneSoundController),
        typeof(SetAtlasPixelSize), typeof(MainActiveController), typeof(ColliderUIController),
        typeof(ButtonsUIStateController), typeof(BtnStateChange), typeof(SetTweenUIController), typeof(SelfAdaption),
    };

    // ActiveController first: its start states come before the round's set-up, as in the scene.
    static readonly Type[] GameObjects = {
        typeof(ActiveController), typeof(LevelManager), typeof(EnemyManager), typeof(FenceMgr), typeof(EffectManager), typeof(DropItemManager),
        typeof(Score), typeof(TouchManager), typeof(BombItem), typeof(LightningMgr), typeof(SoundController),
        typeof(SelfAdaption), typeof(GameUIController), typeof(ShopUIController),
        typeof(UpgradeUIController), typeof(SetAtlasPixelSize), typeof(VolumeController),
    };

    // Registers the three builders; ServerTime gets serverTimeUrl, the pay manager channel, the
    // localization its language.
    public static void Register(string serverTimeUrl, PAY_CHANNEL channel, LANGUAGE_TYPE language = LANGUAGE_TYPE.ENGLISH)
    {
        ServerTimeUrl = serverTimeUrl;
        PayChannel = channel;
        Language = language;
        EngineHost.RegisterScene("Logo", BuildLogo);
        EngineHost.RegisterScene("Main", BuildMain);
        EngineHost.RegisterScene("Game", BuildGame);
    }

    public static void BuildLogo()
    {
        Begin();
        Obj("Main Camera", typeof(Camera));
        Obj("LogoGUI", typeof(LogoGUI));
        foreach (Type t in PersistentObjects)
            Obj(t.Name, t);
        Get<ServerTime>().m_ServerTimeUrl = ServerTimeUrl;
        Get<PGIAPManager>().payChannel = PayChannel;
        Get<LocalizationController>().m_DefaultLanguage = Language;
        End();
    }

    public static void BuildMain()
    {
        Begin();
        Obj("Main Camera", typeof(Camera));
        foreach (Type t in MainObjects)
            Obj(t.Name, t);
        GameObject[] buttons = new GameObject[96];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Obj("Level" + (i + 1), typeof(LevelStarRateController));
            LevelStarRateController rate = buttons[i].GetComponent<LevelStarRateController>();
            rate.m_nCurrentLevelBtn = i + 1;
            foreach (string part in new[] { "m_Star_01", "m_Star_02", "m_Star_03", "m_Clock" })
            {   // each button its own stars (hidden) and lock clock (shown)
                GameObject go = new GameObject(part);
                go.transform.parent = buttons[i].transform;
                go.SetActive(part == "m_Clock");
                typeof(LevelStarRateController).GetField(part).SetValue(rate, go);
            }
        }
        Get<MainGameUIController>().m_LevelButtons = buttons;
        Get<BtnStateChange>().activeSpriteName = "activeSpriteName";        // its highlight sprites
        Get<BtnStateChange>().inActiveSpriteName = "inActiveSpriteName";
        Obj("m_TargetHeight").transform.position = new Vector3(0, -1, 0);   // the settings buttons sit above it
        End();
        MainGameUIController menu = Get<MainGameUIController>();
        menu.m_TweenPos.to = new Vector3(0, 200, 0);                      // the settings panel slides up to open
        menu.m_TweenPos.duration = 0.1f;
        MainActiveController start = Get<MainActiveController>();           // the main screen first
        start.m_Active = new[] { Named["windowMain"], Named["m_Logo"] };
        start.m_InActive = new[] { Named["m_StaffList"], Named["BgCollider"] };
    }

    public static void BuildGame()
    {
        Begin();
        Obj("Main Camera", typeof(Camera));
        GameObject background = Obj("Background", typeof(BoxCollider));
        background.tag = "BACKGROUND";
        background.transform.position = new Vector3(0, 0, 1e7f);     // behind every zombie
        background.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        // Between the spawn lanes (Common.ENEMY_POS_X), where no drop lands inside them while it drops
        GameObject candy = Counter("m_CandyObj", "CANDYICON", new Vector3(-1.8f, 3.8f, 0));
        GameObject gem = Counter("m_GemObj", "GEMICON", new Vector3(-0.6f, 3.8f, 0));
        Named["m_ScreenAdaption"] = Obj("ScreenAdaption");
        foreach (Type t in GameObjects)
            Obj(t.Name, t);
        ItemButton("m_SlowDownBtn", "m_SlowDownAnimator", typeof(ItemSlownDown));
        ItemButton("m_DoubleHPbtn", "m_DoubleHPAnimator", typeof(ItemDoubleHP));
        Hidden(Obj("m_LastWaveObj", typeof(LastWaveReset)));           // shown by the last wave
        Prefabs.Make(candy.transform, gem.transform);
        Get<EnemyManager>().m_EnemyData = Prefabs.Enemies;
        Get<EffectManager>().m_EffectData = Prefabs.Effects;
        Get<FenceMgr>().m_FenceData = Prefabs.Fences;
        Get<DropItemManager>().m_DropItemData = Prefabs.DropItems;
        End();
    }

    // The first live component of type T among the builders' objects (the first active one if any).
    public static T Get<T>() where T : Component
    {
        return (T)Find(typeof(T));
    }

    public static Component Find(Type t)
    {
        Component found = null;
        foreach (Component c in Components)
        {
            if (c == null || !t.IsInstanceOfType(c))
                continue;
            if (c.gameObject.activeInHierarchy)
                return c;
            if (found == null)
                found = c;
        }
        return found;
    }

    static void Begin()
    {
        Components.RemoveAll(c => c == null);
        Named = new Dictionary<string, GameObject>();
        s_Built = new List<GameObject>();
        s_Hidden = new HashSet<GameObject>();
        s_New = new List<Component>();
    }

    static void End()
    {
        foreach (Component c in s_New)
            Inspector.Fill(c, Named);
        foreach (GameObject go in s_Built)
            Clips.Register(go);
        foreach (GameObject go in s_Built)
            if (!s_Hidden.Contains(go))
                go.SetActive(true);
    }

    // A scene object, inactive until End, with a blank Animator (art) and the given components;
    // "m_<Class>" names it for inspector fields of type GameObject that point at it.
    public static GameObject Obj(string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<Animator>();
        foreach (Type t in types)
        {
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            if (t.Assembly == Inspector.GameAssembly)
            {
                Components.Add(c);
                s_New.Add(c);
            }
            Named["m_" + t.Name] = go;
        }
        Named[name] = go;
        s_Built.Add(go);
        return go;
    }

    // An object the scene starts with hidden, shown by the code like a window.
    static void Hidden(GameObject go)
    {
        s_Hidden.Add(go);
        Inspector.Windows.Add(go);
    }

    // A drop's counter: the flying candy or gem ends at its 2D collider.
    static GameObject Counter(string name, string tag, Vector3 pos)
    {
        GameObject go = Obj(name, typeof(UICurrencyAnim), typeof(BoxCollider2D));
        go.tag = tag;
        go.transform.position = pos;
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        return go;
    }

    // The slow-down and double-HP buttons: the script sits on a child (the hidden button moves its
    // parent away), its collider only toggled, never hit by the game camera (zero size).
    static void ItemButton(string name, string animatorName, Type script)
    {
        GameObject parent = Obj(name);
        GameObject button = Obj(script.Name, script, typeof(BoxCollider));
        button.transform.parent = parent.transform;
        button.GetComponent<BoxCollider>().size = Vector3.zero;
        Named[animatorName] = button;
    }
}
