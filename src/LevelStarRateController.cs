/*
 * Shows a level button's star rating from 0 to 3 and hides its clock. The rating arrives by
 * SendMessage from MainGameUIController.OnClick_ShowLevelRate.
 */
using UnityEngine;

public class LevelStarRateController : MonoBehaviour {
	public GameObject m_Star_01;
	public GameObject m_Star_02;
	public GameObject m_Star_03;

	public GameObject m_Clock;

	public int m_nCurrentLevelBtn = 0;

	public void MSG_ShowStarRate(int kStarNum){
		if(GameRunningData.m_pInstance.m_IsAllLevelUnLocked){
			if(m_Clock != null){
				m_Clock.SetActive(false);
			}
			ShowStar(kStarNum);
			return;		
		}

		// Buttons are numbered from 1. Level 1 always shows its stars, and level n shows them only
		// once level n-1 (index n-2) has a nonzero rating; otherwise the clock stays visible.
		if(m_nCurrentLevelBtn == 1){
			ShowStar(kStarNum);
		}
		else{
			if(GameRunningData.m_pInstance.m_LevelRates[m_nCurrentLevelBtn-2] != 0){
				ShowStar(kStarNum);		
			}
		}
	}

	private void ShowStar(int kStarNum){
		if(m_Clock != null){
			m_Clock.SetActive(false);
		}
		switch(kStarNum){
		case 0:
			m_Star_01.SetActive(false);
			m_Star_02.SetActive(false);
			m_Star_03.SetActive(false);
			break;
		case 1:
			m_Star_01.SetActive(true);
			m_Star_02.SetActive(false);
			m_Star_03.SetActive(false);
			break;
		case 2:
			m_Star_01.SetActive(true);
			m_Star_02.SetActive(true);
			m_Star_03.SetActive(false);
			break;
		case 3:
			m_Star_01.SetActive(true);
			m_Star_02.SetActive(true);
			m_Star_03.SetActive(true);
			break;
		// Values above 3 leave the stars as they were.
		default:
			break;
		}
	}
}
