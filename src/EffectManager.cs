/*
 * Singleton pool of effect objects. Awake publishes the instance and creates the lists. ResetLogic
 * destroys everything and prebuilds a fixed set of effects. Each Play method takes an idle object
 * of its type, or instantiates one, and calls its PlayEffect. Objects move to the alive list when
 * handed out and come back through RemoveEffect, which the effects call from animation events or
 * coroutines.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the integer value of EFFECT_TYPE, so the array order must match the enum order.
    /// </summary>
    public GameObject[] m_EffectData;

    public Transform             m_ComboParent = null;

    /// <summary>
    /// Idle effects ready for reuse; the alive list holds objects that have been handed out and not
    /// yet returned.
    /// </summary>
    public List<GameObject> m_EffectDeadPool = null;
    public List<GameObject> m_EffectAlive = null;

    public GameObject m_EffectPlayPos = null;
    public GameObject m_EffectPlayPos_02 = null;
    public GameObject m_EffectPlayPos_03 = null;

    
    public static EffectManager m_pInstance = null;

    public GameObject GetEffectFromPool(EFFECT_TYPE kEffectType)
    {
        // Scans in list order and takes the first idle object whose EffectBase type matches;
        // destroyed entries test false and are skipped.
        for (int i = 0; i < m_EffectDeadPool.Count; i++ )
        {
            GameObject pEffectObj = m_EffectDeadPool[i];
            if (pEffectObj)
            {
                EffectBase pEffectComponent = pEffectObj.GetComponent<EffectBase>();
                if (pEffectComponent != null && pEffectComponent.m_EffectType == kEffectType)
                {
                    m_EffectDeadPool.Remove(pEffectObj);
                    m_EffectAlive.Add(pEffectObj);

                    return pEffectObj;
                }
            }
        }

        // With no idle match, a new instance is created at the parked position and goes straight
        // into the alive list, so the pool grows past its prebuilt counts.
        GameObject pObject = Instantiate(m_EffectData[(int)kEffectType], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
        if (kEffectType == EFFECT_TYPE.EFFECT_COMBO)
        {
            pObject.transform.parent = m_ComboParent;
            // New combo instances get the same UI parent and 400 scale as the prebuilt ones.
            pObject.transform.localScale = new Vector3(400, 400, 1);
        }
        m_EffectAlive.Add(pObject);
        return pObject;
    }

    public void RemoveEffect(GameObject kEffect)
    {
        // An object that is not in the alive list, such as one already returned, is left alone, so
        // a second call adds no duplicate to the dead pool.
        for (int i = 0; i < m_EffectAlive.Count; i++)
        {
            if (m_EffectAlive[i] == kEffect)
            {
                m_EffectAlive.Remove(kEffect);
                m_EffectDeadPool.Add(kEffect);
                // The returned object is parked at the dead position; the caller decides whether
                // it is also deactivated.
                kEffect.transform.position = Common.DEAD_EFFECT_POS;
            }
        }

        int nRemoveCount = 0;
        for (int i = 0; i < m_EffectDeadPool.Count; i++)
        {
            EffectBase pDeadEffect = m_EffectDeadPool[i].GetComponent<EffectBase>();

            if (pDeadEffect.m_EffectType == EFFECT_TYPE.EFFECT_COMBO)
            {
                nRemoveCount++;
            }
        }
    }

    public void PlayInvincibleEffect(Vector3 kPos)
    {
        // Each invincible click also adds one to the INVINCIBLE_CLICKED achievement count.
        GameObject pEffect = GetEffectFromPool(EFFECT_TYPE.INVINCIBLE_CLICKED);
        InvincibleEffect pInvincibleEffect = pEffect.GetComponent<InvincibleEffect>();
        pInvincibleEffect.PlayEffect(kPos);

        AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.INVINCIBLE_CLICKED, 1);
    }

    public void PlayComboEffect(Vector3 kPos)
    {
        // A combo count of exactly 1 shows no counter.
        if (Score.m_pInstance.m_nComboCount == 1)
        {
            return;
        }

        GameObject pEffect = GetEffectFromPool(EFFECT_TYPE.EFFECT_COMBO);
        ComboEffect pComboEffect = pEffect.GetComponent<ComboEffect>();
        pComboEffect.PlayEffect(kPos);
    }

    public void PlayBombItemEffect(Vector3 kPos)
    {
        GameObject pEffect = GetEffectFromPool(EFFECT_TYPE.EFFECT_BOMBITEM);
        BombItemEffect pBombItemEffect = pEffect.GetComponent<BombItemEffect>();
        pBombItemEffect.PlayEffect(kPos);
    }

    public void PlayPassiveLitEffect(Vector3 kPos)
    {
        GameObject pEffect = GetEffectFromPool(EFFECT_TYPE.EFFECT_PASSIVE_LIT);
        PassiveLitEffect pLitEffect = pEffect.GetComponent<PassiveLitEffect>();
        pLitEffect.PlayEffect(kPos);
    }

    public void PlayCountEffect(Vector3 kPos)
    {
        GameObject pEffect = GetEffectFromPool(EFFECT_TYPE.EFFECT_GETCURRENCY);
        GetCurrencyEffect pCountingEffect = pEffect.GetComponent<GetCurrencyEffect>();

        // Prebuilt currency effects start inactive, so the object is enabled before its animator
        // is triggered.
        pEffect.SetActive(true);
        pCountingEffect.PlayEffect(kPos);

    }

    public void PlayThunderBlock(Vector3 kPos)
    {
        GameObject pEffect = GetEffectFromPool(EFFECT_TYPE.EFFECT_THUNDERBLOCK);
        BlockThunderEffect pThunderEffect = pEffect.GetComponent<BlockThunderEffect>();

        pEffect.SetActive(true);
        pThunderEffect.PlayEffect(kPos);
    }

    void InitDeadPool()
    {
        // Eight combo counters under the UI parent and eight currency effects, all inactive at the
        // origin.
        for (int i = 0; i < 8; ++i)
        {
            GameObject pComboEffect = Instantiate(m_EffectData[(int)EFFECT_TYPE.EFFECT_COMBO], Vector3.zero, Quaternion.identity) as GameObject;
            pComboEffect.transform.parent = m_ComboParent;
            pComboEffect.name = "comboeffect";
            pComboEffect.transform.localScale = new Vector3(400, 400, 1);
            m_EffectDeadPool.Add(pComboEffect);
            pComboEffect.SetActive(false);

            GameObject pCountEffect = Instantiate(m_EffectData[(int)EFFECT_TYPE.EFFECT_GETCURRENCY], Vector3.zero, Quaternion.identity) as GameObject;
            pCountEffect.name = "CountEffect";
            m_EffectDeadPool.Add(pCountEffect);
            pCountEffect.SetActive(false);
        }

        // Five score popups, left active at the parked position, and five inactive
        // invincible-click effects.
        for (int i = 0; i < 5; ++i)
        {
            GameObject pScorePopUp = Instantiate(m_EffectData[(int)EFFECT_TYPE.EFFECT_SCOREPOPUP], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
            m_EffectDeadPool.Add(pScorePopUp);

            GameObject pInvincibleClicked = Instantiate(m_EffectData[(int)EFFECT_TYPE.INVINCIBLE_CLICKED], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
            m_EffectDeadPool.Add(pInvincibleClicked);
            pInvincibleClicked.SetActive(false);
        }

        // Three each of blink, bomb item and passive lit effects, left active but parked at the
        // dead position.
        for (int i = 0; i < 3; ++i)
        {
            GameObject pPassiveEffect = Instantiate(m_EffectData[(int)EFFECT_TYPE.EFFECT_BLINK], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
            m_EffectDeadPool.Add(pPassiveEffect);

            GameObject pBombItem = Instantiate(m_EffectData[(int)EFFECT_TYPE.EFFECT_BOMBITEM], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
            m_EffectDeadPool.Add(pBombItem);

            GameObject pLitEffect = Instantiate(m_EffectData[(int)EFFECT_TYPE.EFFECT_PASSIVE_LIT], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
            m_EffectDeadPool.Add(pLitEffect);
        }
    }

    public void Awake()
    {
        // The lists are created here, so ResetLogic and the pool methods rely on Awake having run
        // first.
        m_pInstance = this;
        m_EffectDeadPool = new List<GameObject>();
        m_EffectAlive = new List<GameObject>();
    }

    public void InitScript()
    {
        ResetLogic();
    }

    public void ResetLogic()
    {
        // Every alive and idle object is destroyed before the rebuild, so any references held
        // elsewhere point at destroyed objects.
        for (int i = 0; i < m_EffectAlive.Count; ++i)
        {
            Destroy(m_EffectAlive[i]);
        }

        for (int i = 0; i < m_EffectDeadPool.Count; ++i)
        {
            Destroy(m_EffectDeadPool[i]);
        }

        m_EffectAlive.Clear();
        m_EffectDeadPool.Clear();

        InitDeadPool();
    }

}
