/*
 * Every frame, hides buttons whose world y is below m_TargetHeight and shows them again once
 * they are at or above it. It also sets the background height to m_bgTarget's local y plus 60; for
 * example, 140 gives 200.
 */
using UnityEngine;

public class SetTweenUIController : MonoBehaviour {
	public GameObject[] m_Btns;
	public UISprite m_BG;
	public Transform m_bgTarget;
	public Transform m_TargetHeight;

	void CheckVisible(){
		for(int i=0;i<m_Btns.Length;i++){
			GameObject kCurrentBtn = m_Btns[i];
			if(kCurrentBtn.activeSelf){				
				if(kCurrentBtn.transform.position.y < m_TargetHeight.position.y){
					kCurrentBtn.SetActive(false);
				}				
			}
			else{
				if(kCurrentBtn.transform.position.y >= m_TargetHeight.position.y){
					kCurrentBtn.SetActive(true);
				}		
			}
		}
	}	

	void CheckBGHeight(){
		m_BG.height = (int)m_bgTarget.transform.localPosition.y+60;
	}

	// Update is called once per frame
	void Update () {
		CheckVisible();
		CheckBGHeight();
	}
}
