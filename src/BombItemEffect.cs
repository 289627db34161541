/*
 * Pooled bomb effect that only moves and activates itself on play; its animation events play the
 * "NuclearBomb" sound, then deactivate it and return it to the manager's pool.
 */
using UnityEngine;

public class BombItemEffect : EffectBase
{
    protected override void Init()
    {
        m_EffectType = EFFECT_TYPE.EFFECT_BOMBITEM;
    }

    public override void PlayEffect(Vector3 kPos)
    {
        transform.position = kPos;
        gameObject.SetActive(true);
    }

    void OnAnim_ResetBombEffect()
    {
        gameObject.SetActive(false);
        EffectManager.m_pInstance.RemoveEffect(gameObject);
    }

    void OnAnim_PlaySound()
    {
        SoundController.m_pInstance.PlaySoundByName("NuclearBomb");
    }
}
