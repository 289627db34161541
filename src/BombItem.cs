/*
 * Awake publishes this instance through the static m_pInstance, and m_bCanUseBomb gates each use.
 * BombAttack locks the gate and sets the animator's clicked flag. BombStateBack clears both, and
 * InitScript reopens the gate alone.
 */
using UnityEngine;

public class BombItem : MonoBehaviour 
{
	public static BombItem m_pInstance = null; 
	
	private Animator m_animator;
	/// <summary>
	/// True means a press is accepted; BombAttack sets it false at once.
	/// </summary>
	private bool m_bCanUseBomb = true;
	
	
	void Awake()
	{
		m_pInstance = this;
	}
	// Use this for initialization
	void Start () 
	{
		m_animator = GetComponent<Animator>();
	   
	}
	
	public void InitScript()
	{
		m_bCanUseBomb = true;
	}
	
	
	public void BombAttack()
	{
		if(!m_bCanUseBomb)
			return;
		EffectManager.m_pInstance.PlayBombItemEffect(new Vector3(0f,0f,-40000f));
		
		// Locking here makes a second press return at the guard until BombStateBack runs.
		m_animator.SetBool("clicked",true);		m_bCanUseBomb = false;
		// Every living enemy receives this one message object.
		MessageBase bombMissile = new MessageBombItem();
		for(int i=0;i<EnemyManager.m_pInstance.m_EnemyAlive.Count;i++)
		{
			GameObject enemy = EnemyManager.m_pInstance.m_EnemyAlive[i];
			enemy.SendMessage("MSG_ENEMY_BEHAVIOUR", bombMissile);
		}
		
		Handheld.Vibrate();
		
		// Index 0 holds the bomb count, lowered by one per use.
		GameRunningData.m_pInstance.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB] -= 1;
		AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.BOMB_USED, 1);
		// The profile is written only on the first use, so later uses skip the save.
		if(!GameRunningData.m_pInstance.m_bBombItemFirstUsed)
		{
			GameRunningData.m_pInstance.m_bBombItemFirstUsed = true;
			ProfileManager.GetInstance().SetBoolProfile(ProfileManager.m_sSaveFile + "BombItemFirstUsed", true);
		}
	}
	
	
	
	void BombStateBack()
	{
		m_animator.SetBool("clicked",false);
		m_bCanUseBomb = true;
	}
}
