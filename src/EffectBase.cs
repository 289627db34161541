/*
 * Base for pooled effects. Start caches the animator and then calls Init, where subclasses set
 * their type. The default play sets the "explosion" bool, and an "ExplosionOver" animation event
 * clears it and hands the object back to the manager.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
    /// <summary>
    /// GetEffectFromPool compares this value when choosing an idle object; the subclass Init
    /// assigns it on Start.
    /// </summary>
    public EFFECT_TYPE m_EffectType;
    protected Animator m_animator = null;

	public virtual void PlayEffect(Vector3 kPosition)
    {
        if (m_animator == null)
        {
            Debug.Log("animator is null");
            m_animator = transform.GetComponent<Animator>();
        }

        if (m_animator)
        {
            gameObject.transform.position = kPosition;
            m_animator.SetBool("explosion", true);
        }
    }

    protected virtual void StopEffect()
    {
        m_animator.SetBool("explosion", false);
    }

    protected virtual void Remove()
    {
        EffectManager.m_pInstance.RemoveEffect(gameObject);
    }

    protected virtual void OnAnimEventTrigger(string animName)
    {
        if (animName == "ExplosionOver")
        {
            StopEffect();
            Remove();
        }
    }

    protected virtual void Start()
    {
        m_animator = transform.GetComponent<Animator>();
        Init();
    }

    protected virtual void Init()
    {
    }

    void Update()
    {

    }
}
