/*
 * Spends a stored slow item when the button is pressed; only if the store reports success does it
 * flag slow-down in shared running data, count an achievement, log the use and save a one-time
 * first-use flag. The release animation disables the collider, and animation events later move the
 * button away and re-enable clicks.
 */
using UnityEngine;

/**The item slown down
 */
public class ItemSlownDown : MonoBehaviour 
{
    private Animator m_animator;
    
    //Use the item, called by button event system
	public void MSG_SlownDown()
	{

        // Everything below runs only when UseItem returns true; otherwise the press changes
        // nothing.
        if(ItemStore.GetInstance().UseItem(ITEM_TYPE.ITEM_SLOW))
        {
		    GameRunningData.m_pInstance.m_bIsUsingSlowDownItem = true;
		    AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.SLOW_USED, 1);
            PlayReleaseAnim();

            ItemUsedInfo.GetInstance().AddItem(ITEM_TYPE.ITEM_SLOW);

            //Check for the first time used for the tips
            if (!GameRunningData.m_pInstance.m_bSlowAndDoubleHPFirstUsed)
            {
                GameRunningData.m_pInstance.m_bSlowAndDoubleHPFirstUsed = true;
                ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "SlowAndDoubleHPFirstUsed", true);
            }
        }
        
	}

    void PlayReleaseAnim()
    {
        // Blocks repeat presses until OnAnim_HideBtn enables the collider again.
        GetComponent<BoxCollider>().enabled = false;
        m_animator.SetBool("shining", false);
        m_animator.SetBool("clicked", true);
    }

    void OnAnim_HideBtn()
    {
        m_animator.SetBool("clicked", false);
        m_animator.SetBool("shining", false);
        m_animator.SetBool("none", true);
        // Moves the parent, not this object, to (100, 0, 0).
        transform.parent.transform.position = new Vector3(100, 0, 0);
        GetComponent<BoxCollider>().enabled = true;
    }
    void OnAnim_IsCanBeClicked(string kIsOk)
    {
        // Any string other than "no" enables clicking.
        if (kIsOk.Equals("no"))
            GetComponent<BoxCollider>().enabled = false;
        else
            GetComponent<BoxCollider>().enabled = true;
    }
    void OnAnim_MoveUp()
    {
    }

    // Use this for initialization
    void Start () 
	{	
        m_animator = GetComponent<Animator>();
	}
}
