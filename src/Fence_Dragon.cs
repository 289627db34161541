/*
 * A fence whose skill handles a limited number of enemies passed in through FenceMgr: butcher
 * zombies are knocked back, and others go to the hit-dead state. The count comes from the upgrade
 * table on reset, and a dragon object is spawned as the fence's child. When the count reaches
 * zero, the dragon's loop sound stops and the dragon slides down from its spot.
 */
using UnityEngine;
using System.Collections;

public class Fence_Dragon : FenceBase {

	public GameObject m_DragonObj;
	public GameObject m_IronObj;

	private GameObject m_Dragon;
	private int m_nDefenceEnemyCount;
	private float m_fOriPos_Y = -4f;

	protected override void InitFenceSkillInfo(){
		int fenceIndex = (int)GameRunningData.m_pInstance.m_CurrentFenceType;
		m_nDefenceEnemyCount = Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[fenceIndex, GameRunningData.m_pInstance.m_CurrentFenceLevels[fenceIndex]];

		InitSkillObj();
	}

	private void InitSkillObj(){
		m_Dragon = Instantiate(m_DragonObj, new Vector3(0, m_fOriPos_Y, -10), Quaternion.identity) as GameObject;
		m_Dragon.transform.parent = this.gameObject.transform;
		m_Dragon.SetActive(true);
	}

	public override void FenceSkill(GameObject kObj)
	{
		if (m_nDefenceEnemyCount <= 0) return ;


		if (m_nDefenceEnemyCount == 0)
		{
			return ;
		}

		m_nDefenceEnemyCount--;
		
		ZombieBase zombie = kObj.GetComponent<ZombieBase>();
		if(zombie.m_EnemyType == ENEMY_TYPE.ENEMY_ZOMBIE_BUTCHER)
		{
			zombie.ChangeState(ENEMY_STATE.STATE_FENCE_HITBACK);
		}
		else
		{
			zombie.ChangeState(ENEMY_STATE.STATE_FENCE_HITDEAD);
		}
		
		Debug.Log("怪物被击退了");
		SoundController.m_pInstance.PlaySoundByName("FenceDrogon_Attack");

		if (m_nDefenceEnemyCount == 0)
		{
			PersistSoundController.m_pInstance.StopSoundByName("FenceDrogon_Normal");
			StartCoroutine("WaitAnd_MoveOut");
		}
	}

	/// <summary>
	/// Twenty steps of 0.06 move the dragon 1.2 units down, from y -4 to -5.2, over roughly 0.4
	/// seconds.
	/// </summary>
	private IEnumerator WaitAnd_MoveOut(){
		float _posY = m_fOriPos_Y;
		int _count = 0;
		
		while(_count < 20)
		{
			_posY -= 0.06f;
			m_Dragon.transform.position = new Vector3(0, _posY, -10);
			_count++;
			yield return new WaitForSeconds(0.02f);
		}

	}
}
