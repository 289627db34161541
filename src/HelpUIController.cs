/*
 * Switches between the main menu and the help window, and between the help window's zombies and
 * tips tabs. Opening sets MainGameUIController's enterHelp flag, which makes Escape skip the exit
 * gift popup, and switches SetAtlasPixelSize to help sizing. Closing clears the flag and restores
 * the default sizing.
 */
using UnityEngine;

public class HelpUIController : MonoBehaviour {
	public GameObject m_WinMain;
	public GameObject m_Logo;
	public GameObject m_WinHelp;

	public GameObject m_ZombiesPanel;
	public GameObject m_TipsPanel;

	public void OnClick_CloseHelpWin(){
		MainGameUIController.m_pInstance.enterHelp = false;
		m_WinHelp.SetActive(false);
		m_WinMain.SetActive(true);
		m_Logo.SetActive(true);			
		SetAtlasPixelSize.m_pInstance.InitPixelAndPrefabSize();		
	}

	public void OnClick_OpenHelpWin(){
		MainGameUIController.m_pInstance.enterHelp = true;
		m_WinMain.SetActive(false);
		m_Logo.SetActive(false);		
		SetAtlasPixelSize.m_pInstance.InitHelpTipsPixelSize();		
		m_WinHelp.SetActive(true);	
	}

	public void OnClick_OpenZombies_Help(){
		if(m_ZombiesPanel.activeSelf){
			return;
		}
		m_TipsPanel.SetActive(false);		
		m_ZombiesPanel.SetActive(true);		
	}

	public void OnClick_OpenTips_Help(){
		if(m_TipsPanel.activeSelf){
			return;
		}
		m_ZombiesPanel.SetActive(false);		
		m_TipsPanel.SetActive(true);		
	}
}
