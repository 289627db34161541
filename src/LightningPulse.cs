using UnityEngine;
using System.Collections.Generic;

// Lightning impulse: for y seconds, the moving zombies in the field (below
// Common.LIGHTNING_POS_Y_MAX[level]) stand still in their move state, so that a tap or a bomb
// still kills them; then they walk on at their own speed.
public class LightningPulse : LightningBase
{
    float m_fLeftTime;
    Dictionary<ZombieBase, Vector2> m_StoppedList = new Dictionary<ZombieBase, Vector2>();   // their speeds y, x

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
                || kZombie.transform.position.y > Common.LIGHTNING_POS_Y_MAX[m_nLevel])
            {
                continue;
            }
            if (!m_StoppedList.ContainsKey(kZombie))
            {
                m_StoppedList.Add(kZombie, new Vector2(kZombie.m_MoveStrategy.GetBasicMoveSpeed(), kZombie.m_MoveStrategy.GetBasicMoveSpeedX()));
                kZombie.GetComponent<Animator>().speed = 0;
                EffectManager.m_pInstance.PlayThunderBlock(kZombie.transform.position);
            }
            // Again each frame: a zombie changing its way of moving gets a new strategy
            kZombie.m_MoveStrategy.ChangeMoveSpeed(0);
            kZombie.m_MoveStrategy.ChangeMoveSpeedX(0);
        }
    }

    void WalkOn()
    {
        // A lost game keeps every zombie stopped (FenceBase.StopAllAnimations)
        if (LevelManager.m_pInstance.m_GameState != GAME_STATES.STATE_LOSE)
        {
            foreach (KeyValuePair<ZombieBase, Vector2> kStopped in m_StoppedList)
            {
                ZombieBase kZombie = kStopped.Key;
                // Not one that died and came back from the pool, walking at its new speed
                if (EnemyManager.m_pInstance.m_EnemyAlive.Contains(kZombie.gameObject)
                    && kZombie.m_pState.GetEnemyState() == ENEMY_STATE.STATE_MOVE && kZombie.m_MoveStrategy.GetBasicMoveSpeed() == 0)
                {
                    kZombie.GetComponent<Animator>().speed = 1;
                    kZombie.m_MoveStrategy.ChangeMoveSpeed(kStopped.Value.x);
                    kZombie.m_MoveStrategy.ChangeMoveSpeedX(kStopped.Value.y);
                }
            }
        }
        m_StoppedList.Clear();
    }
}
