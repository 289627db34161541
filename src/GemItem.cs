/*
 * A collected gem glides toward m_GemAbsorbPos, credits one gem through the currency shop, and
 * removes itself on touching the gem icon.
 */
using UnityEngine;

// The gem drop: flies to the gem counter (tag GEMICON) and gives one gem.
public class GemItem : DropItemBase {

	public delegate void Delegate_Anim();

	public static Delegate_Anim playGemAnim;

	public Transform m_GemAbsorbPos;

	private int m_nSpeed = 5;
	private int m_nCount = 1;

	public override void Absorbed(){
		// Lerp covers a fixed share of the remaining gap each frame, so the gem slows as it
		// arrives; at 60 fps that is 5/60, about 8%.
		transform.position = Vector3.Lerp(transform.position, m_GemAbsorbPos.position, Time.deltaTime * m_nSpeed);
	}

	public override void PlaySound(){
		SoundController.m_pInstance.PlaySoundByName("GetGems_InGame");
	}

	protected override void InitType(){
		m_ItemType = DropItem_Type.DROPITEM_GEM;
	}

	public override void GetDropItem()
	{
		MainSceneCurrencyShop.GetInstance().GetGem(m_nCount);
	}

	public override void MoveStateTriggerIcon(Collider2D other){

		if(other.tag == "GEMICON")
		{
			// The count effect and animation need a registered listener, but Remove still runs
			// without one.
			if (playGemAnim != null)
			{
				EffectManager.m_pInstance.PlayCountEffect(m_GemAbsorbPos.position);
				playGemAnim();
			}

			Remove();
		}

	}
}
