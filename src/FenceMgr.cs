/*
 * Owns the active fence. ResetLogic destroys the fences it created before, instantiates the prefab
 * for the current fence type under the screen adaption parent, and resets it. The other methods
 * forward HP queries, healing and the fence skill to that fence's script.
 */
using UnityEngine;
using System.Collections.Generic;

public class FenceMgr : MonoBehaviour {

	public static FenceMgr m_pInstance = null;

	public GameObject[] m_FenceData;//栅栏预制体数组

	private List<GameObject> m_FenList = new List<GameObject>();//栅栏数据池

	public GameObject m_CurrentFenceObj;//当前使用的栅栏

	public FenceBase m_CurrentFenceScript;
	
	public GameObject m_ScreenAdaption;//用于屏幕适配

	void Awake(){
		m_pInstance = this;
	}

	private void DestroyAllFen(){

		for (int i = 0; i < m_FenList.Count; i++) {

			Destroy(m_FenList[i]);
		}
	}
	
	private void CreateFen(){

		// Prefabs are indexed by the fence type value, so m_FenceData must follow that enum's
		// order; the object is parented before UIAdaption runs on it.
		GameObject newFen = Instantiate(m_FenceData[(int)GameRunningData.m_pInstance.m_CurrentFenceType], new Vector3(0, -4.03f, 0), Quaternion.identity) as GameObject;
		m_CurrentFenceObj = newFen;

		m_CurrentFenceScript = m_CurrentFenceObj.GetComponent<FenceBase>();

		m_FenList.Add(newFen);

		newFen.transform.parent = m_ScreenAdaption.transform;
		
		newFen.SetActive(true);

		SelfAdaption.m_pInstance.UIAdaption(m_CurrentFenceObj.transform);
	}

	public void InitScript(){

		ResetLogic();
	}

	//初始化防护墙
	public void ResetLogic(){

		DestroyAllFen();
		CreateFen();

		m_CurrentFenceScript.ResetLogic();
	}

	public bool IsHPFull(){

		return m_CurrentFenceScript.IsHPFull();
	}

	public void AddHP(int kAddedHP){
		m_CurrentFenceScript.AddHP(kAddedHP);
	}

	public int GetCurrentHP()
	{
		return m_CurrentFenceScript.GetCurrentHP();
	}

	//防护者的技能.自然死亡的僵尸分发给防护者
	public void FenceSkill(GameObject kObj)
	{
		m_CurrentFenceScript.FenceSkill(kObj);
	}
}
