/*
 * A candy drop that glides toward m_CandyAbsorbPos while moving, then credits three candies
 * through the shared Remove path.
 */
using UnityEngine;

public class CandyItem : DropItemBase {

	public delegate void Delegate_Anim();

	public static Delegate_Anim playCandyAnim;

	public Transform m_CandyAbsorbPos;

	private int m_nSpeed = 5;
	private int m_nCount = 3;

	public override void Absorbed(){
		transform.position = Vector3.Lerp(transform.position, m_CandyAbsorbPos.position, Time.deltaTime * m_nSpeed);
	}

	public override void PlaySound(){
		SoundController.m_pInstance.PlaySoundByName("GetGems_InGame");
	}

	protected override void InitType(){
		m_ItemType = DropItem_Type.DROPITEM_CANDY;
	}

	public override void GetDropItem()
	{
		MainSceneCurrencyShop.GetInstance().GetCandy(m_nCount);
	}

	public override void MoveStateTriggerIcon(Collider2D other){

		// Only an object tagged CANDYICON collects the candy; the count effect and animation need
		// a listener, but Remove runs either way.
		if(other.tag == "CANDYICON")
		{
			if (playCandyAnim != null)
			{
				EffectManager.m_pInstance.PlayCountEffect(m_CandyAbsorbPos.position);
				playCandyAnim(); 
			}
			
			Remove();
		}

	}
}
