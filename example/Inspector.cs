/*
 * What Unity's inspector would hold: one rule fills a game script's unassigned references (public
 * or [SerializeField] fields, and arrays of them). A field of a game script's type gets that
 * script's object in the scene; a component type (but Transform) gets the one on the same object;
 * otherwise the field gets the scene's object of that name (Named), made on first use as a blank
 * placeholder child: a GameObject field's starts hidden (a window, badge or marker the code shows),
 * a component field's carries that component. Fields of the same name (or alias) share one object.
 * Arrays get Sizes' length (default 3) of such elements, named field_1, field_2 ...; string arrays
 * get their element names; AudioClip arrays hold the game's sounds, named as the callers play them.
 * Assets (Texture, AudioClip, Shader ...) are blank instances named after the field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Inspector
{
    public static readonly Assembly GameAssembly = typeof(GameRunningData).Assembly;

    // Lengths the code indexes (default 3).
    static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> {
        {"m_Tips", 20}, {"m_JumpWins", 5}, {"m_DoubleSprite", 2}, {"m_DoubleLbl", 2},
        {"m_daySpriteBG", 7}, {"m_LoginRewardslbl", 7}, {"m_OkFlag", 7}, {"m_Currency", 2}, {"m_TotalCurrency", 2},
        {"m_RedNotice", 9}, {"m_BgShinningFrame", 9}, {"m_LightningUpgradeBtns", 4}, {"m_BuffUpgradeBtns", 4},
        {"m_Chapters", 4}, {"m_Active", 0}, {"m_InActive", 0},
    };

    // The sounds the scripts play by name.
    static readonly string[] Sounds = {
        "Button_Click", "Button_Fail", "Window_Prize_Money", "Star3_Light", "Equip", "GetScoreCount_GameClear",
        "GetGems_InGame", "Candy", "Blocking", "Thunder_Touch", "Teleport", "NuclearBomb", "Zombie_Dead", "Zombie_Attack",
        "Fence_BeAttacked", "FenceSpiked_Attack", "FenceDrogon_Normal", "FenceDrogon_Attack", "Dig", "Dig_Out",
        "BLOOD&Explosion_Charging", "ZombieDog", "ZombieButcher_01", "ZombieButcher_02", "ZombieButcher_Stomach",
        "ZombieSBrother_Die1st", "Queen_Charge", "Queen_FireballShoot",
    };

    // Fields that name the same object under another name.
    static readonly Dictionary<string, string> Aliases = new Dictionary<string, string> {
        {"m_ModeSlectWindow", "windowSelectModeScene"}, {"m_LevelSelectWindow", "windowSroryMode"},
        {"m_WinSlecetSceneBG", "windowSelectSceneBG"}, {"m_TreasureBtn", "treasureButton"}, {"m_WinMain", "windowMain"},
        {"m_GamePauseWindwo", "m_GamePauseWindow"}, {"m_StarMiddle", "m_Star_Middle"}, {"m_StarRight", "m_Star_Right"},
        {"m_StarLight", "m_Star_Light"}, {"enemyProgressBar", "m_UISlider"}, {"m_AdaptionObjRoot", "m_ScreenAdaption"},
        {"m_TweenPos", "m_SetPanel"},
    };

    // The hidden placeholders standing for windows and markers.
    public static readonly HashSet<GameObject> Windows = new HashSet<GameObject>();

    public static void Fill(Component c, Dictionary<string, GameObject> named)
    {
        for (Type t = c.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !Attribute.IsDefined(f, typeof(SerializeField)))
                    continue;
                object value = f.GetValue(c);
                Type ft = f.FieldType;
                if (ft.IsArray && (value == null || ((Array)value).Length == 0) && IsReference(ft.GetElementType()))
                {
                    bool sounds = ft.GetElementType() == typeof(AudioClip);
                    int n;
                    if (sounds)
                        n = Sounds.Length;
                    else if (!Sizes.TryGetValue(f.Name, out n))
                        n = 3;
                    Array array = Array.CreateInstance(ft.GetElementType(), n);
                    for (int i = 0; i < n; i++)
                        array.SetValue(Reference(ft.GetElementType(), sounds ? Sounds[i] : f.Name + "_" + (i + 1), c, named), i);
                    f.SetValue(c, array);
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && value as UnityEngine.Object == null)
                {
                    f.SetValue(c, Reference(ft, f.Name, c, named));
                }
            }
        }
    }

    static bool IsReference(Type t)
    {
        return t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t);
    }

    static object Reference(Type t, string name, Component owner, Dictionary<string, GameObject> named)
    {
        if (t == typeof(string))
            return name;
        if (typeof(Component).IsAssignableFrom(t) && t.Assembly == GameAssembly)
            return Scenes.Find(t);
        if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && owner.GetComponent(t) != null)
            return owner.GetComponent(t);
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            string key;
            if (!Aliases.TryGetValue(name, out key))
                key = name;
            GameObject go;
            if (!named.TryGetValue(key, out go))
            {
                go = new GameObject(key);
                go.AddComponent<Animator>();
                go.transform.parent = owner.transform;
                named[key] = go;
                if (t == typeof(GameObject))
                {
                    go.SetActive(false);
                    Windows.Add(go);
                }
            }
            if (t == typeof(GameObject))
                return go;
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            if (t == typeof(UILabel) && go.GetComponent<UILocalize>() == null)
                go.AddComponent<UILocalize>();            // the labels the code localizes carry one
            return c;
        }
        if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null)
            return null;
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
        asset.name = name;
        return asset;
    }
}
