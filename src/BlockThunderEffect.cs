/*
 * Pooled effect that moves to the given point, fires the animator's "clicked" trigger and plays
 * the "Blocking" sound; its animation event then hands the object back to the manager's pool.
 */
using UnityEngine;

public class BlockThunderEffect : EffectBase
{
    protected override void Init()
    {
        m_EffectType = EFFECT_TYPE.EFFECT_THUNDERBLOCK;
        m_animator = transform.GetComponent<Animator>();
    }

    public override void PlayEffect(Vector3 kPosition)
    {
        if (m_animator == null)
        {
            Debug.Log("animator is null");
            m_animator = transform.GetComponent<Animator>();
        }

        if (m_animator)
        {
            transform.position = kPosition;
            m_animator.SetTrigger("clicked");
            SoundController.m_pInstance.PlaySoundByName("Blocking");
        }
    }

    protected void OnAnimEvent()
    {
        Remove();
    }
}
