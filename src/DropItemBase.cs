/*
 * Base component for collectible drops. It holds the current state object and forwards Update and
 * 2D trigger events to it. Subclasses override hooks for movement, sound and reward. ItemDrop
 * starts the dropping state, and the states call back into the animator helpers here. Remove plays
 * the sound, grants the reward, refreshes currency listeners, resets the state to none and hands
 * the object back to the manager's pool.
 */
using UnityEngine;

public class DropItemBase : MonoBehaviour {

	public delegate void Delegate_RefreshCurrencyUI();
	public static Delegate_RefreshCurrencyUI delegate_Refresh;

	protected Animator m_Animator;

	public DropItem_Type m_ItemType;

	protected DropItemStateBase m_pState;

	/// <summary>
	/// The reward is granted before the refresh callback so listeners read the new totals, and the
	/// state is reset before pooling so a reused item starts idle.
	/// </summary>
	public void Remove()
	{
		PlaySound();
		
		GetDropItem();
		
		if (delegate_Refresh != null)
		{
			delegate_Refresh();
		}
		
		ChangeState(DROPITEM_STATE.STATE_NONE);
		
		DropItemManager.m_pInstance.RemoveDropItem(this.gameObject);
	}

	public virtual void	PlaySound(){

	}

	public virtual void GetDropItem()
	{
	
	}

	/// <summary>
	/// Each case ends the old state before creating and beginning the new one, so m_pState must
	/// already be set by Init, which runs from Start.
	/// </summary>
	public void ChangeState( DROPITEM_STATE kItemState )
	{
		switch ( kItemState )
		{
		case DROPITEM_STATE.STATE_DROP:
			m_pState.EndState();
			m_pState = new DropItemStateDropping();
			m_pState.BeginState(gameObject);
			break ;
		case DROPITEM_STATE.STATE_STAY:
			m_pState.EndState();
			m_pState = new DropItemStateStay();
			m_pState.BeginState(gameObject);
			break;
		case DROPITEM_STATE.STATE_MOVE:
			m_pState.EndState();
			m_pState = new DropItemStateMove();
			m_pState.BeginState(gameObject);
			break;
		
		case DROPITEM_STATE.STATE_NONE:
			m_pState.EndState();
			m_pState = new DropItemStateNone();
			m_pState.BeginState(gameObject);
			break;
		default:
			break ;
		}
	}

	public void ItemDrop(){
	   	ChangeState(DROPITEM_STATE.STATE_DROP);
	}

	protected virtual void Init(){

		InitItemStateNone();

		InitType();
	}

	protected virtual void InitType(){

	}

	private void InitItemStateNone(){
		m_pState = new DropItemStateNone();
		m_pState.BeginState(gameObject);
	}

	public virtual void Absorbed(){
	
	}

	public virtual void MoveStateTriggerIcon(Collider2D other){

	}

	void OnTriggerEnter2D(Collider2D other){
		m_pState.OnTriggerEnter2D(other);
	}

	// Use this for initialization
	void Start () {
		Init();

		m_Animator = GetComponent<Animator>();
	}

	protected virtual void ProcessLogic(){
		m_pState.ProcessLogic();
	}

	public void Move_ChangeSmaller(){
		transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(0.25f,0.25f,1),Time.deltaTime * 5);
	}

	void Update () {
			ProcessLogic();
	}



	public void DropStateBegin(){

		if(m_Animator != null)
		{
			m_Animator.SetBool("drop", true);
		}
	}

	public void DropStateEnd(){

		if(m_Animator != null)
		{
			m_Animator.SetBool("drop", false);
		}
	}

	public void MoveStateBegin(){
		if(m_Animator != null)
		{
			m_Animator.SetBool("stay", true);
		}
	}

	public void MoveStayStateEnd(){

		if(m_Animator != null)
		{
			m_Animator.SetBool("stay", false);
		}
	}
}
