/*
 * A state machine for drop items. DropItemBase calls BeginState with the item, ProcessLogic each
 * frame, trigger events, then EndState. The dropping state waits a random 0.5 to 1 second and then
 * switches to move. The move state pulls the item toward its target, shrinks it and passes trigger
 * hits to the item.
 */
using UnityEngine;

public class DropItemStateBase{
	
	protected DROPITEM_STATE	m_ItemState;
	
	protected GameObject		m_dropItem;
	protected DropItemBase m_dropItemScript;
	
	public virtual void BeginState(GameObject kItem){
		
	}
	
	public virtual void EndState(){
		
	}
	
	public virtual void ProcessLogic(){
		
	}
	
	public virtual void OnTriggerEnter2D(Collider2D other){

	}
	
	public DROPITEM_STATE GetDropItemState()
	{
		return m_ItemState;
	}
}

public class DropItemStateDropping : DropItemStateBase{

	private float m_fCurrentTime;
	private float m_StayTime;
	
	public override void BeginState(GameObject kItem)
	{
		m_dropItemScript = kItem.GetComponent<DropItemBase>();
		m_dropItemScript.DropStateBegin();

		// Reseeds Unity's random generator from a new GUID hash before rolling the stay time; a
		// roll of 0.73 keeps the item in the dropping state for 0.73 seconds.
		Random.seed = System.Guid.NewGuid().GetHashCode();
		m_StayTime = Random.Range(0.5f,1f);
	}
	
	public override void EndState()
	{
		m_dropItemScript.DropStateEnd();
	}
	
	public override void ProcessLogic()
	{
		m_fCurrentTime += Time.deltaTime;
		if (m_fCurrentTime >= m_StayTime)
		{
			m_dropItemScript.ChangeState(DROPITEM_STATE.STATE_MOVE);
		}
	}
}

public class DropItemStateStay : DropItemStateBase{

}

public class DropItemStateMove : DropItemStateBase{

	public override void BeginState(GameObject kItem){
	
		m_dropItem = kItem;
		m_dropItemScript = kItem.GetComponent<DropItemBase>();

		m_dropItemScript.MoveStateBegin();
	}

	public override void EndState(){
	
		m_dropItemScript.MoveStayStateEnd();
	}

	public override void ProcessLogic(){

		m_dropItemScript.Absorbed();
		m_dropItemScript.Move_ChangeSmaller();
	}

	public override void OnTriggerEnter2D(Collider2D other){

		m_dropItemScript.MoveStateTriggerIcon(other);
	}
}

public class DropItemStateNone : DropItemStateBase{

}
