/*
 * Doubling takes effect only when ItemStore.UseItem consumes an alchemy item. While the clicked
 * animation plays, the button's collider stays off. The OnAnim_ callbacks set the animator flags,
 * park the button's parent at x=100 and turn the collider back on.
 */
using UnityEngine;

public class ItemDoubleHP : MonoBehaviour 
{
	private Animator m_animator;
	// Use this for initialization
	void Start () 
	{
		m_animator = GetComponent<Animator>();
	}
	
	public void MSG_DoubleHP()
	{
		if(ItemStore.GetInstance().UseItem(ITEM_TYPE.ITEM_ALCHEMY))
		{
		// Adding current HP to itself doubles it, e.g. 300 becomes 600.
		FenceMgr.m_pInstance.AddHP(FenceMgr.m_pInstance.GetCurrentHP());
		AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.DOUBLEHP_USED, 1);
		PlayReleaseAnim();
		
			ItemUsedInfo.GetInstance().AddItem(ITEM_TYPE.ITEM_ALCHEMY);
			if(!GameRunningData.m_pInstance.m_bSlowAndDoubleHPFirstUsed)
			{
				GameRunningData.m_pInstance.m_bSlowAndDoubleHPFirstUsed = true;
				ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "SlowAndDoubleHPFirstUsed", true);
			}
		}
	}
	
	void PlayReleaseAnim()
	{
		// Turning the collider off blocks repeat taps until OnAnim_HideBtn re-enables it.
		GetComponent<BoxCollider>().enabled = false;
		m_animator.SetBool("shining", false);
		m_animator.SetBool("clicked", true);
	}
	
	void OnAnim_HideBtn()
	{
		m_animator.SetBool("clicked", false);
		m_animator.SetBool("shining", false);
		m_animator.SetBool("none", true);
		// This moves the parent, so the whole button group leaves view.
		transform.parent.transform.position = new Vector3(100f, 0, 0);

		GetComponent<BoxCollider>().enabled = true;
	}
	
	void OnAnim_IsCanBeClicked(string kIsOk)
	{
		// Any other string, including empty, enables clicks.
		if(kIsOk.Equals("no"))
		{
			GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			GetComponent<BoxCollider>().enabled = true;
		}
	}
}
