/*
 * Butcher zombie that plays one of two entry sounds and cannot be killed by an ordinary hit. A hit
 * while hittable sends it into its skill state, any message there returns it to moving, and only
 * the PushToDeath animation event kills it. It ignores lightning, always allows the fence skill,
 * sorts 10000 lower in z than a zombie at the same height, and uses its stomach's collider.
 */
using UnityEngine;
using System;

public class ZombieButcher : ZombieBase
{
    public GameObject m_Stomach;
    #region 父类方法

    protected override void ProcessLogic()
    {
        m_pState.ProcessLogic();
    }

    protected override void EnemyInfoInit()
    {
        m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER;
        PlayButcherShowSound();

        ReGetAnimator();
    }

    private void ReGetAnimator()
    {
        // EnemyInfoInit runs from Init, so the animator is fetched here if it is still unset at
        // that point.
        if( null == m_animator )
            m_animator =  gameObject.GetComponent<Animator>();
    }

    private void PlayButcherShowSound()
    {
        // Reseeding from a new Guid's hash makes the 50/50 choice below vary between spawns.
        UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
        if( UnityEngine.Random.Range(0, 2) == 0 )
        {
            SoundController.m_pInstance.PlaySoundByName("ZombieButcher_01");
        }
        else
        {
            SoundController.m_pInstance.PlaySoundByName("ZombieButcher_02");
        }
    }

    #region Die

    public override void BeAttack()
    {
        if (!m_bCanBeAttack)  
            return;
       
        ChangeState(ENEMY_STATE.STATE_SKILL);
    }

    #endregion

    #region 特殊情况处理
    public override bool PreConditon_FenceSkill()
    {
        return true;
    }
    #region 攻击
    //死亡
    void OnAnimEvent_PushToDeath()
    {
        ChangeState(ENEMY_STATE.STATE_DEAD);
    }
    #endregion


    public override void HandleLayer()
    {
        float fLayer = gameObject.transform.position.y * 10000f - 10000f;
        transform.position = new Vector3(transform.position.x, transform.position.y, fLayer); 
    }
    #endregion
    #region 技能
    public override void ProcessMessageWithSkill(MessageBase kMsg)
    {

        ChangeState(ENEMY_STATE.STATE_MOVE);
    }
    #endregion

    #region Statemachine

    public override void MoveToLightning()
    { }
    #endregion
    #region 声音代码
    void OnAinm_PlaySound(String kSoundName)
    {
        // Animation sound events are heard only while m_EnemyState holds the move state.
        if (m_EnemyState == ENEMY_STATE.STATE_MOVE)
        {
            SoundController.m_pInstance.PlaySoundByName(kSoundName);
        }        
    }
    #endregion

    public override void SetBoxCollider(bool kIsBoxColliderEnable)
    {
        m_Stomach.GetComponent<BoxCollider>().enabled = kIsBoxColliderEnable;
    }
    #endregion
}
