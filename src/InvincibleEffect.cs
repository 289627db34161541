/*
 * Pooled effect for an invincible click. It activates at the point, fires "clicked", plays the
 * "Blocking" sound and sets the combo to zero.
 */
using UnityEngine;

public class InvincibleEffect : EffectBase
{
    protected override void Init()
    {
        m_EffectType = EFFECT_TYPE.INVINCIBLE_CLICKED;
        m_animator = transform.GetComponent<Animator>();
    }

    public override void PlayEffect(Vector3 kPosition)
    {
		if (m_animator == null)
		{
			m_animator = transform.GetComponent<Animator>();
		}

        if (m_animator)
        {
            transform.position = kPosition;
            gameObject.SetActive(true);
			m_animator.SetTrigger("clicked");
            SoundController.m_pInstance.PlaySoundByName("Blocking");
            Score.m_pInstance.SetComboZero();
        }
    }

    protected void OnAnimEvent(string animName)
    {
        // Events with other names are ignored, so only "InvincibleClicked" returns this object to
        // the pool.
        if(animName == "InvincibleClicked")
            Remove();
    }


}
