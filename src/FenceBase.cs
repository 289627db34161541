/*
 * Base fence that absorbs enemy attacks. ResetLogic sets HP from the basic value plus the upgrade
 * bonus. Each attack message lowers HP, picks a damage band, drives the animator's fenceHP value,
 * spawns wood particles and plays the screen blood effect. At zero HP or below, it freezes every
 * alive enemy, marks the level lost, and after two seconds switches the level manager to its lose
 * state. Subclasses add a defensive skill through InitFenceSkillInfo and FenceSkill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FenceBase : SceneObject {

	public GameObject screenBloodEffect;//Unity中的屏幕血液特效

	private	Animator m_BloodAnimator;//Unity中的屏幕血迹动画

	public FENCE_STATE m_State;//防护墙状态

	protected int m_nHP;//栅栏当前血量
	protected int m_nFenceTotalHP;//栅栏总血量

	public bool m_bSwitch = true;

	public bool IsHPFull()
	{
		return GameRunningData.m_pInstance.m_FenceHpFullFlag; ;
	}

	protected override void Init(){

		m_BloodAnimator = screenBloodEffect.GetComponent<Animator>();
		m_nFenceTotalHP = m_nHP;

	}

	protected virtual void InitFenceSkillInfo(){

	}

	//使用栅栏
	public void ResetLogic(){
		m_State = FENCE_STATE.PERFECT;
		m_nHP = Common.FENCE_BASIC_HP + GetAddedHP();
		
		GameRunningData.m_pInstance.m_FenceHpFullFlag = true;
		
		if (m_animator == null)
		{
			m_animator = GetComponent<Animator>();
			m_animator.SetInteger("fenceHP", 4);
		}
		
		m_animator.SetInteger("fenceHP", 4);
		
		InitFenceSkillInfo();
	}

	/// <summary>
	/// Levels start at 1 while the table starts at 0, so level 1 reads column 0.
	/// </summary>
	protected int GetAddedHP(){
		int fenceIndex = (int)GameRunningData.m_pInstance.m_CurrentFenceType;
		int fenceLevel = GameRunningData.m_pInstance.m_CurrentFenceLevels[fenceIndex];
		return Common.FENCE_UPGRADE_PROPERTY_ADDED[fenceIndex, fenceLevel - 1];
	}

	public void AddHP(int kAddedHp)
	{
		// Raises current and total HP together, so right after healing the fence bands as PERFECT.
		m_nHP += kAddedHp;
		m_nFenceTotalHP = m_nHP;
	}

	public int GetCurrentHP()
	{
		return m_nHP;
	}

	public void ProcessState( MessageBase kMsg )
	{
		// Messages are ignored while the fence is switched off or once the running game state is
		// lose.
		if (m_bSwitch == false) return ;


		//如果是游戏失败状态就不处理
		if (GameRunningData.m_pInstance.m_GameState == GAME_STATES.STATE_LOSE)
		{
			return ;
		}
		
		Debug.Log("FenceHP : " + m_nHP);
		
		if (kMsg.GetMessageType() == MESSAGE_TYPE.MESSAGE_ATTACK)
		{
			MessageBattleInfo battleMsg = (MessageBattleInfo) kMsg;
			ChangeState(ComputeState(battleMsg.m_nAttackValue));

			PlayScreenBloodEffect();

			SoundController.m_pInstance.PlayFenceBeAttackedSound();
		}
	}
	
	/// <summary>
	/// Subtracts the damage, clears the full-HP flag, then bands HP against the total. With a total
	/// of 100, HP 45 gives WEAK and HP 0 gives NONE. The thresholds are floats, so with a total of
	/// 7, GOOD needs 4.2, meaning 5 or more.
	/// </summary>
	protected FENCE_STATE ComputeState(int kAttack)
	{
		m_nHP -= kAttack;

		GameRunningData.m_pInstance.m_FenceHpFullFlag = false;

		Debug.Log("Fence Change HP:" + m_nHP + "   Damage:" + kAttack);
		
		if (m_nHP >= m_nFenceTotalHP)
		{
			return FENCE_STATE.PERFECT;
		}
		else if(m_nHP >= 0.6f * m_nFenceTotalHP && m_nHP < m_nFenceTotalHP)
		{
			return FENCE_STATE.GOOD;
		}
		else if(m_nHP >= 0.3f * m_nFenceTotalHP && m_nHP < 0.6f * m_nFenceTotalHP)
		{
			return FENCE_STATE.WEAK;
		}
		else if(m_nHP > 0 && m_nHP < 0.3f * m_nFenceTotalHP)
		{
			return FENCE_STATE.CRASH;
		}

		return FENCE_STATE.NONE;//防护墙血量低于等于0则游戏失败
	}
	
	//防护墙的状态切换
	protected void ChangeState(FENCE_STATE kFenceState)
	{
		m_animator.SetTrigger("fenceAllTrigger");
		
		PlayParticleAnim(kFenceState);

		ChangeState_WithoutParticle(kFenceState);
	}

	/// <summary>
	/// Particles play only when the band changes. Leaving PERFECT, GOOD or NONE spawns one wood
	/// burst at the main point; any other previous state spawns two bursts at the secondary points.
	/// This must run before ChangeState_WithoutParticle, which overwrites m_State.
	/// </summary>
	protected virtual void PlayParticleAnim(FENCE_STATE kFenceState){

		if (m_State != kFenceState)//若状态改变时才播放粒子动画
		{
			if (m_State == FENCE_STATE.PERFECT || m_State == FENCE_STATE.GOOD || m_State == FENCE_STATE.NONE)//播放粒子特效
			{
				Debug.Log("播放粒子特效");

				GameObject pWood = EffectManager.m_pInstance.GetEffectFromPool(EFFECT_TYPE.PARTICLE_WOOD);
				WoodParticleEffect woodEffect = pWood.GetComponent<WoodParticleEffect>();
				woodEffect.PlayEffect(EffectManager.m_pInstance.m_EffectPlayPos.transform.position);
			}
			else
			{
				GameObject pWood2 = EffectManager.m_pInstance.GetEffectFromPool(EFFECT_TYPE.PARTICLE_WOOD);
				WoodParticleEffect woodEffect2 = pWood2.GetComponent<WoodParticleEffect>();
				woodEffect2.PlayEffect(EffectManager.m_pInstance.m_EffectPlayPos_02.transform.position);

				GameObject pWood3 = EffectManager.m_pInstance.GetEffectFromPool(EFFECT_TYPE.PARTICLE_WOOD);
				WoodParticleEffect woodEffect3 = pWood3.GetComponent<WoodParticleEffect>();
				woodEffect3.PlayEffect(EffectManager.m_pInstance.m_EffectPlayPos_03.transform.position);
			}
		}

	}

	//防护墙的状态切换,但不播放粒子动画
	protected void ChangeState_WithoutParticle(FENCE_STATE kFenceState){
		GameRunningData.m_pInstance.m_CurrentFenceState = kFenceState;//切换防护墙的状态
		
		m_State = kFenceState;
		
		switch (kFenceState)
		{
		case FENCE_STATE.PERFECT:
			m_animator.SetInteger("fenceHP", 4);
			break;
		case FENCE_STATE.GOOD:
			m_animator.SetInteger("fenceHP", 3);
			break;
		case FENCE_STATE.WEAK:
			m_animator.SetInteger("fenceHP", 2);
			break;
		case FENCE_STATE.CRASH:
			m_animator.SetInteger("fenceHP", 1);
			break;
		// Reaching NONE halts enemies, marks the level lost at once and delays the lose state
		// change by two seconds.
		case FENCE_STATE.NONE:
			m_animator.SetInteger("fenceHP", 0);
			
			StopAllAnimations();
			
			LevelManager.m_pInstance.m_GameState = GAME_STATES.STATE_LOSE;

			StartCoroutine(WaitAndGameOver(2f));
			break;
		default:
			break;
		}
	}

	protected void StopAllAnimations()
	{
		// Every alive enemy needs both ZombieBase and Animator; each is put in its none state and
		// frozen with animator speed 0.
		List<GameObject> curAliveEnemy = EnemyManager.m_pInstance.m_EnemyAlive;
		
		for (int i = 0; i < curAliveEnemy.Count; ++i)
		{
			GameObject enemy = curAliveEnemy[i];
			
			ZombieBase zombie = enemy.GetComponent<ZombieBase>();
			
			Animator anim = enemy.GetComponent<Animator>();
			
			zombie.ChangeState(ENEMY_STATE.STATE_NONE);
			anim.speed = 0;
		}
	}

	protected IEnumerator WaitAndGameOver(float kWaitTime)
	{
		if (PumpkinMan.delegate_HidePlayingWin != null)
		{
			PumpkinMan.delegate_HidePlayingWin();
		}

		yield return new WaitForSeconds(kWaitTime);

		LevelManager.m_pInstance.ChangeState(GAME_STATES.STATE_LOSE);
	}


	//播放屏幕血迹coming
	protected void PlayScreenBloodEffect(){
		m_BloodAnimator.SetTrigger("bolldTrigger");
	}

	public virtual void FenceSkill(GameObject kObj)
	{
		
	}

}
