/*
 * Pooled currency effect that, when played, sits half a unit below the given point and fires the
 * "clicked" trigger; its animation event returns it to the pool.
 */
using UnityEngine;

public class GetCurrencyEffect : EffectBase
{
    protected override void Init()
    {
        m_EffectType = EFFECT_TYPE.EFFECT_GETCURRENCY;
        m_animator = transform.GetComponent<Animator>();
    }
    
	public override void PlayEffect(Vector3 kPos)
    {
        if (m_animator == null)
        {
            Debug.Log("animator is null");
            m_animator = transform.GetComponent<Animator>();
        }

        if (m_animator)
        {
            transform.position = new Vector3(kPos.x, kPos.y - 0.5f, kPos.z);
            m_animator.SetTrigger("clicked");
        }
    }
    
    protected void OnAnimEvent()
    {
        Remove();
        Debug.Log("移除counting特效");
    }
}
