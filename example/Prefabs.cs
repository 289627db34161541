/*
 * The prefabs the Game scene's managers instantiate, by their enum's order: one per ENEMY_TYPE,
 * EFFECT_TYPE, FENCE_TYPE and DropItem_Type, each with its script, a blank Animator, the collider
 * and tag the taps and the flying drops look for, references filled by Inspector's rule inside the
 * prefab, and its clips' animation events. The templates sit active under an inactive holder, out
 * of the scene's way (no Awake, no Update, Find skips them), so that their clones start active.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Prefabs
{
    public static GameObject[] Enemies, Effects, Fences, DropItems;

    static readonly Type[] EnemyScripts = {
        typeof(ZombieGirl), typeof(ZombieMiner), typeof(ZombieBomb), typeof(PumpkinMan), typeof(ZombieQueue),
        typeof(FireBall), typeof(ZombieButcher), typeof(ZombieCandy), typeof(ZombieGem), typeof(ZombieDog),
        typeof(ZombieGhost), typeof(ZombieSBrother),
    };
    static readonly Type[] EffectScripts = {
        typeof(WoodParticleEffect), typeof(InvincibleEffect), typeof(ComboEffect), typeof(BombItemEffect),
        typeof(PassiveLitEffect), typeof(GetCurrencyEffect), typeof(BlockThunderEffect), typeof(EffectBase),
        typeof(EffectBase),
    };
    static readonly Type[] FenceScripts = { typeof(Fence_Pumpkin), typeof(Fence_Iron), typeof(Fence_Dragon) };
    static readonly Type[] DropScripts = { typeof(CandyItem), typeof(GemItem) };

    // The zombie's tappable box, in world units at its spawn scale.
    static readonly Vector3 ZombieBox = new Vector3(0.9f, 1.3f, 1f);

    public static void Make(Transform candyCounter, Transform gemCounter)
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        Enemies = Each(holder, EnemyScripts, (go, c, named, i) => {
            ((ZombieBase)c).m_EnemyType = (ENEMY_TYPE)i;
            go.AddComponent<BoxCollider>().size = ZombieBox / Common.ORIGIN_SCALE;
            go.tag = "ZOMBIE";
            if (c is ZombieButcher)
            {
                // Pressing the body holds the butcher back; the stomach below it only groans.
                go.tag = "ZOMBIE_BUTCHER";
                go.GetComponent<BoxCollider>().size = new Vector3(0.9f, 0.8f, 1f) / Common.ORIGIN_SCALE;
                GameObject stomach = new GameObject("m_Stomach");
                stomach.tag = "BUTCHER_STOMACH";
                stomach.transform.parent = go.transform;
                stomach.transform.localPosition = new Vector3(0f, -0.6f, 0f);
                stomach.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.4f, 1f) / Common.ORIGIN_SCALE;
                named["m_Stomach"] = stomach;
            }
        });
        Effects = Each(holder, EffectScripts, (go, c, named, i) => {
            ((EffectBase)c).m_EffectType = (EFFECT_TYPE)i;
            if (c is ComboEffect)
                go.AddComponent<ComboReset>();
        });
        Fences = Each(holder, FenceScripts, (go, c, named, i) => { });
        DropItems = Each(holder, DropScripts, (go, c, named, i) => {
            ((DropItemBase)c).m_ItemType = (DropItem_Type)i;
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
            // Its Transform fields are where it flies to: its counter.
            Transform counter = i == (int)DropItem_Type.DROPITEM_CANDY ? candyCounter : gemCounter;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == typeof(Transform))
                    named[f.Name] = counter.gameObject;
        });
    }

    static GameObject[] Each(GameObject holder, Type[] scripts, Action<GameObject, Component, Dictionary<string, GameObject>, int> setUp)
    {
        GameObject[] prefabs = new GameObject[scripts.Length];
        for (int i = 0; i < scripts.Length; i++)
        {
            GameObject go = new GameObject(scripts[i].Name);
            go.transform.parent = holder.transform;
            go.AddComponent<Animator>();
            Component c = go.AddComponent(scripts[i]);
            Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
            setUp(go, c, named, i);
            Inspector.Fill(c, named);
            Clips.Register(go);
            prefabs[i] = go;
        }
        return prefabs;
    }
}
