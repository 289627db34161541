/*
 * A gem zombie that dies at once to bombs, bomb items, lightning, and fence hits above y = 0. On
 * death it takes one gem from the drop-item pool, places it at a random offset around itself and
 * triggers its drop.
 */
using UnityEngine;
using System;

public class ZombieGem : ZombieBase
{

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_GEM;
    }

    public override void Die()
    {
        // Always uses death animation 1.
        m_animator.SetInteger("dieType", 1);
        //让宝石怪掉落宝石
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

        // 只掉落一颗宝石
        const int kGemCount = 1;
        for (int i = 0; i < kGemCount; i++)
        {
            // The object comes from the pool. SendMessage then calls its ItemDrop method, and
            // Unity logs an error if no component has one.
            GameObject kGem = DropItemManager.m_pInstance.GetDropItemFromPool(DropItem_Type.DROPITEM_GEM);
            SetGemPos(kGem);
            kGem.SendMessage("ItemDrop");
        }

        SoundController.m_pInstance.PlaySoundByName("Candy");
    }

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected void SetGemPos(GameObject kGem)
    {
        UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
        // Offsets x and y each by a random value in ±0.3, and adds 10000 to z.
        kGem.transform.localPosition = transform.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f), 10000f);
    }

    #region 进入死亡状态的方式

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
        //从背后受到围墙撞击
        base.FenceHitDead();
        // Below y = 0 only the base fence handling runs and the zombie does not die here.
        if (transform.position.y > 0)
        {
            ChangeState(ENEMY_STATE.STATE_DEAD);
        }
    }
    #endregion
}
