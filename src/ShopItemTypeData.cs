/*
 * Inspector tag that gives a shop button its ITEM_TYPE.
 */
using UnityEngine;

public class ShopItemTypeData : MonoBehaviour {
	public ITEM_TYPE m_ItemType;
}
