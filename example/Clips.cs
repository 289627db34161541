/*
 * The animation events the game's clips send (clips are art, so the host ties them to the
 * Animators): when a script sets the parameter on, the object gets the message after the delay,
 * as the clip's event would, through ClipEvents (not once the parameter has changed again).
 * "enable" stands for a clip that plays when its object is shown. Rows apply to every object
 * holding a script of that type or a subclass.
 */
using System;
using UnityEngine;

public static class Clips
{
    public const string Enable = "enable";

    static readonly (Type script, string parameter, float delay, string method, string argument)[] Events = {
        (typeof(ZombieBase), "attacking", 0.5f, "OnAnimEventTrigger", "AttackTrigger"),
        (typeof(ZombieBase), "attacking", 1.0f, "OnAnimEventTrigger", "AttackOver"),
        (typeof(ZombieMiner), "skill", 1.5f, "OnAnimEventTrigger", "SkillOver"),
        (typeof(ZombieGhost), "skill", 1.5f, "OnAnimEventTrigger", "SkillOver"),
        (typeof(ZombieBomb), "skill", 0.3f, "OnAnimEventTrigger", "SkillTrigger"),
        (typeof(ZombieBomb), "skill", 0.8f, "OnAnimEventTrigger", "SkillOver"),
        (typeof(ZombieQueue), "skill", 0.5f, "OnAnimEventTrigger", "SkillTrigger"),
        (typeof(ZombieQueue), "skill", 0.9f, "CanBeAttackWithSkill", null),
        (typeof(ZombieQueue), "skill", 1.0f, "OnAnimEventTrigger", "SkillOver"),
        (typeof(ZombieQueue), "attacking", 1.5f, "ChangeToMoveState", null),
        (typeof(ZombieSBrother), "skill", 0.05f, "OnAnim_UnableBoxCollider", null),
        (typeof(ZombieSBrother), "skill", 1.4f, "OnAnim_EnableBoxCollider", null),
        (typeof(ZombieSBrother), "skill", 1.5f, "OnAnimEventTrigger", "SkillOver"),
        (typeof(ZombieSBrother), "shocked", 1.5f, "LightningToMoveState", null),
        (typeof(ZombieButcher), "skill", 2.0f, "OnAnimEvent_PushToDeath", null),
        (typeof(EffectBase), "explosion", 1.0f, "OnAnimEventTrigger", "ExplosionOver"),
        (typeof(InvincibleEffect), "clicked", 0.5f, "OnAnimEvent", "InvincibleClicked"),
        (typeof(GetCurrencyEffect), "clicked", 0.5f, "OnAnimEvent", null),
        (typeof(BlockThunderEffect), "clicked", 0.5f, "OnAnimEvent", null),
        (typeof(BombItemEffect), Enable, 0.1f, "OnAnim_PlaySound", null),
        (typeof(BombItemEffect), Enable, 1.5f, "OnAnim_ResetBombEffect", null),
        (typeof(ComboReset), Enable, 1.0f, "OnAnim_ComboReset", null),
        (typeof(BombItem), "clicked", 1.5f, "BombStateBack", null),
        (typeof(ItemSlownDown), "clicked", 1.0f, "OnAnim_HideBtn", null),
        (typeof(ItemDoubleHP), "clicked", 1.0f, "OnAnim_HideBtn", null),
        (typeof(LastWaveReset), Enable, 0.1f, "OnAnimEventTrigger", "Wait"),
        (typeof(LastWaveReset), Enable, 3.0f, "OnAnimEventTrigger", "Reset"),
        (typeof(UICurrencyAnim), "gem", 0.5f, "GemAnimToFree", null),
        (typeof(UICurrencyAnim), "candy", 0.5f, "CandyAnimToFree", null),
    };

    public static void Register(GameObject go)
    {
        Animator animator = go.GetComponent<Animator>();
        foreach (var e in Events)
        {
            if (go.GetComponent(e.script) == null)
                continue;
            if (go.GetComponent<ClipEvents>() == null)
                go.AddComponent<ClipEvents>();
            animator.AddEvent(e.parameter, e.delay, "OnClipEvent", e.parameter + "|" + e.method + (e.argument != null ? "|" + e.argument : ""));
        }
    }
}
