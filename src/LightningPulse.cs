using UnityEngine;
using System.Collections.Generic;

// Lightning impulse: for y seconds, the moving zombies in the field (below
// Common.LIGHTNING_POS_Y_MAX[level]) stand still; then they walk on.
public class LightningPulse : LightningBase
{
    float m_fLeftTime;
    List<ZombieBase> m_StoppedList = new List<ZombieBase>();

    public LightningPulse(int kLevel) : base(LIGHTNING_TYPE.LIGHTNING_PULSE, kLevel)
    {
    }

    protected override void Begin()
    {
        m_fLeftTime = m_Property.y;
    }

    public override void ProcessLogic()
    {
        if (!m_bIsReleasing)
        {
            return;
        }
        m_fLeftTime -= Time.deltaTime;
        if (m_fLeftTime <= 0)
        {
            WalkOn();
            End();
            return;
        }
        StopZombiesInField();
        RefreshLitData(2, m_fLeftTime);
    }

    void StopZombiesInField()
    {
        List<GameObject> kAlive = EnemyManager.m_pInstance.m_EnemyAlive;
        for (int i = 0; i < kAlive.Count; i++)
        {
            ZombieBase kZombie = kAlive[i].GetComponent<ZombieBase>();
            if (kZombie.m_pState == null || kZombie.m_pState.GetEnemyState() != ENEMY_STATE.STATE_MOVE
                || kZombie.transform.position.y > Common.LIGHTNING_POS_Y_MAX[m_nLevel] || m_StoppedList.Contains(kZombie))
            {
                continue;
            }
            kZombie.ChangeState(ENEMY_STATE.STATE_NONE);
            kZombie.GetComponent<Animator>().speed = 0;
            EffectManager.m_pInstance.PlayThunderBlock(kZombie.transform.position);
            m_StoppedList.Add(kZombie);
        }
    }

    void WalkOn()
    {
        // A lost game keeps every zombie stopped (FenceBase.StopAllAnimations)
        if (LevelManager.m_pInstance.m_GameState != GAME_STATES.STATE_LOSE)
        {
            for (int i = 0; i < m_StoppedList.Count; i++)
            {
                ZombieBase kZombie = m_StoppedList[i];
                if (EnemyManager.m_pInstance.m_EnemyAlive.Contains(kZombie.gameObject))
                {
                    kZombie.GetComponent<Animator>().speed = 1;
                    kZombie.ChangeState(ENEMY_STATE.STATE_MOVE);
                }
            }
        }
        m_StoppedList.Clear();
    }
}
