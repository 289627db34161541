/*
 * Candy zombie that bursts into pickups: its death scatters 6 to 11 candies from the drop pool
 * around it. Every bomb, blast or lightning hit sends it straight to the dead state. During a
 * fatal fence knock-back it dies as soon as it rises above y 0.
 */
using UnityEngine;
using System;

public class ZombieCandy : ZombieBase
{
    #region 父类方法
    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_CANDY;

    }

    #region Logic M

    public override void Die()
    {
        m_animator.SetInteger("dieType", 1);

        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
        // The integer Range excludes its maximum, so between 6 and 11 candies drop.
        int nCandyNum = UnityEngine.Random.Range(6, 12);
        for (int i = 0; i < nCandyNum;++i )
        {
            GameObject kCandy = DropItemManager.m_pInstance.GetDropItemFromPool(DropItem_Type.DROPITEM_CANDY);
            SetCandyPos(kCandy);
            kCandy.GetComponent<DropItemBase>().ItemDrop();
        }
        SoundController.m_pInstance.PlaySoundByName("Candy");
    }

    protected void SetCandyPos(GameObject kCandy)
    {
        UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
        // Each candy lands within 0.3 horizontally and 0.8 vertically of the zombie, offset 10000
        // further in z.
        kCandy.transform.position = this.transform.position + 
                                    new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f),
                                                UnityEngine.Random.Range(-0.8f, 0.8f),
                                                10000f);
    }
    #endregion
    public override void BombAttack()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }

    public override void HitByLightning()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }

    public override void BeBombed(MessageBase kMsg)
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }

    public override void FenceHitDead()
    {
        base.FenceHitDead();
        // Cuts the fence death short: above y 0 it enters the dead state instead of waiting out
        // the knock-back timer.
        if( transform.position.y > 0 )
        {
            ChangeState(ENEMY_STATE.STATE_DEAD);
        }
    }

    #endregion
}
