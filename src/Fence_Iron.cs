/*
 * A fence whose skill knocks back a limited number of enemies handed to it. The count is read from
 * the upgrade table on reset, and a wire object is spawned as the fence's child and slides down
 * once the count is used up.
 */
using UnityEngine;
using System.Collections;

public class Fence_Iron : FenceBase {

	public GameObject m_ironObj;
	public GameObject m_DragonObj;


	private GameObject m_iron;
	private int m_nDefenceEnemyCount;
	private float m_fOriPos_Y = -4f;

	protected override void InitFenceSkillInfo(){
		int fenceIndex = (int)GameRunningData.m_pInstance.m_CurrentFenceType;
		m_nDefenceEnemyCount = Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[fenceIndex, GameRunningData.m_pInstance.m_CurrentFenceLevels[fenceIndex]];
		InitSkillObj();
		
		Debug.Log("重置铁丝网状态");
	}

	private void InitSkillObj(){
		m_iron = Instantiate(m_ironObj, new Vector3(0, m_fOriPos_Y, -10), Quaternion.identity) as GameObject;
		m_iron.transform.parent = this.gameObject.transform;
		m_iron.SetActive(true);
	}
	
	public override void FenceSkill(GameObject kObj)
	{

		// A count of zero from the table leaves the skill inactive from the start; each call uses
		// one charge.
		if (m_nDefenceEnemyCount == 0)
		{
			return ;
		}

		m_nDefenceEnemyCount--;

		ZombieBase zombie = kObj.GetComponent<ZombieBase>();
		zombie.ChangeState(ENEMY_STATE.STATE_FENCE_HITBACK);
		
		Debug.Log("怪物被击退了");
		SoundController.m_pInstance.PlaySoundByName("FenceSpiked_Attack");

		if (m_nDefenceEnemyCount == 0)
		{
			StartCoroutine("WaitAnd_MoveOut");
		}
	}

	/// <summary>
	/// Twenty steps of 0.06 units move the object 1.2 units down in total, with about 0.02 seconds
	/// between steps.
	/// </summary>
	private IEnumerator WaitAnd_MoveOut(){
		float _posY = m_fOriPos_Y;
		int _count = 0;
		
		while(_count < 20)
		{
			_posY -= 0.06f;
			m_iron.transform.position = new Vector3(0, _posY, -10);
			_count++;
			yield return new WaitForSeconds(0.02f);
		}
	}
}
