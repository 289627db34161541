/*
 * A zombie girl enemy with the base behaviour apart from its type. It sets the animator's moving
 * flag again after removal and picks a random death animation of 1 or 2 with the shared death
 * sound.
 */
using UnityEngine;
using System;

public class ZombieGirl : ZombieBase
{

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_GIRL;
    }

    public override void RemoveEnemy()
    {
        base.RemoveEnemy();
        m_animator.SetBool("moving", true);
    }


    public override void Die()
    {
        // The integer Range excludes 3, so the death animation is 1 or 2.
        m_animator.SetInteger("dieType", UnityEngine.Random.Range(1, 3));
        SoundController.m_pInstance.PlayDeadSound();
    }
}
