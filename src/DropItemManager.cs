/*
 * Pools drop item objects in an alive list and a dead pool, and parks unused ones at
 * Common.DEAD_EFFECT_POS. GetDropItemFromPool reuses a parked item of the requested type or
 * instantiates a new one, and RemoveDropItem moves it back. ResetLogic destroys every tracked item
 * and refills the pool, so Awake must run first to create the lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemManager : MonoBehaviour {

	public static DropItemManager m_pInstance = null;
	
	public GameObject[] m_DropItemData;//可投放的道具数组
	
	public List<GameObject>		m_DropItemDeadPool;
	public List<GameObject>		m_DropItemAlive;
	
	/// <summary>
	/// Takes the first pooled item whose type matches and skips null entries. Prefabs are indexed
	/// by the enum value, so m_DropItemData must follow DropItem_Type order.
	/// </summary>
	public GameObject GetDropItemFromPool(DropItem_Type kItemType)
	{
		for (int i = 0; i < m_DropItemDeadPool.Count; i++)
		{
			GameObject item = m_DropItemDeadPool[i];
			if (item)
			{
				DropItemBase script = item.GetComponent<DropItemBase>();
				if (script != null && script.m_ItemType == kItemType)
				{
					m_DropItemDeadPool.Remove(item);
					m_DropItemAlive.Add(item);
					
					return item;
				}
			}
		}

		GameObject newItem = Instantiate(m_DropItemData[(int)kItemType], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
		m_DropItemAlive.Add(newItem);
		return newItem;
	}
	
	public void RemoveDropItem( GameObject kItem)
	{
		for (int i = 0; i < m_DropItemAlive.Count; i++)
		{
			if (m_DropItemAlive[i] == kItem)
			{
				m_DropItemAlive.Remove(kItem);
				m_DropItemDeadPool.Add(kItem);
				kItem.transform.position = Common.DEAD_EFFECT_POS;
			}
		}
	}
	
	public bool IsItemInAliveList(GameObject kItem)
	{
		for (int i = 0; i < m_DropItemAlive.Count; i++)
		{
			if (m_DropItemAlive[i] == kItem)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/**
	 *	提高效率，游戏开始的时候预先创建掉落物品池
	 */
	void InitDeadPool()
	{
		// Pre-creates 25 candies and 25 gems, 50 objects in all, interleaved in the pool.
		for (int i = 0; i < 25; ++i)
		{
			GameObject newCandy = Instantiate(m_DropItemData[(int)DropItem_Type.DROPITEM_CANDY], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
			m_DropItemDeadPool.Add(newCandy);

			GameObject newGem = Instantiate(m_DropItemData[(int)DropItem_Type.DROPITEM_GEM], Common.DEAD_EFFECT_POS, Quaternion.identity) as GameObject;
			m_DropItemDeadPool.Add(newGem);
		}
	}

	public void Awake(){
		m_pInstance = this;

		m_DropItemDeadPool = new List<GameObject>();
		m_DropItemAlive = new List<GameObject>();
	}
	
	public void InitScript(){
		ResetLogic();
	}

	public void ResetLogic(){

		for (int i = 0; i < m_DropItemAlive.Count; i++) {

			Destroy(m_DropItemAlive[i]);
		}

		for (int i = 0; i < m_DropItemDeadPool.Count; i++) {
			
			Destroy(m_DropItemDeadPool[i]);
		}

		m_DropItemAlive.Clear();
		m_DropItemDeadPool.Clear();

		InitDeadPool();
	}

}
