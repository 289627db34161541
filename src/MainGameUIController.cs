/*
 * Runs the main-menu window flow: the main screen, mode select, the story-mode level grid, the
 * item shop, skill upgrades and the currency shop, plus the survival and all-level unlock
 * purchases and the exit dialog. Awake publishes m_pInstance for other controllers. Start picks
 * the platform currency shop and sets up audio. Update then waits half a second and reopens the
 * window named by GameRunningData.m_nWhichWindow. Windows rebuild their labels from
 * GameRunningData each time they open, and badge counts come from callbacks that the shop and
 * skill controllers register.
 */
using UnityEngine;
using ChartboostSDK;

public class MainGameUIController : MonoBehaviour {
	public delegate void DelegateWithTwoPara(Transform tran,Vector3 pos);
	public delegate int GetSkillNoticeCount();
	public delegate int Delegate_GetShopBtnNoticeCount();
	public delegate void Delegate_ShowGiftWindow();

	public delegate void Delegate_Toggle(bool kForward);

	public UIAtlas m_EffectAtlas;

	public GameObject windowMain;
	public GameObject m_Logo;

	public GameObject windowSelectSceneBG;
	public GameObject windowSelectModeScene;

	public GameObject windowSroryMode;

	public GameObject windowShop;
	public GameObject windowBG_Items;
	public GameObject windowUpgade;

	/// <summary>
	/// Start sets this from the platform to the Android or iOS shop object. If the platform is
	/// neither, it stays unassigned, and the methods that open or close it expect it to be set.
	/// </summary>
	private GameObject windowCurrencyShop;
	public GameObject windowAndroidCurrencyShop;
	public GameObject windowIOSCurrencyShop;

	public GameObject windowSurvivalModeLocked;

	/// <summary>
	/// Shown while a Chartboost ad is on screen and hidden when the ad is dismissed.
	/// </summary>
	public GameObject BgCollider;

	public GameObject m_RedLineWithVolumeSwitch;
	public GameObject m_StaffList;
	Animator m_StaffAnimator;

	public TweenPosition m_TweenPos;

	public Transform m_SetPanel;

	public GameObject treasureButton;

	public GameObject m_SkillRedNotice;
	public GameObject m_ShopBtnRedNotice;

	public UILabel m_StarDataLbl;
	public UILabel m_SkillRedData;
	public UILabel m_ShopBtnRedData;

	public UILabel m_CandyLbl;
	public UILabel m_GemLbl;

	public static MainGameUIController m_pInstance = null;

	private int m_nStarNums = 0;

	private bool m_bIsFirstTimeOpenSkillWindow = true;
	private bool m_bIsFirstTimeOpenCurrencyWindow = true;

	public static Delegate_ShowGiftWindow delegate_ShowGiftWindow;
	public static Delegate_GetShopBtnNoticeCount delegate_GetShopBtnNoticeCount;

	public static Delegate_Toggle delegate_Toggle;

	/// <summary>
	/// True while the help window is open; ShowGiftWhenExit ignores Escape during that time.
	/// </summary>
	public bool enterHelp = false;

	public UIScrollView m_scrollViewPanel;

	public GameObject m_ShopUIController;
	public GameObject m_UpgradeUIController;
	public GameObject m_CurrencyUIController;

	public static event GetSkillNoticeCount event_SkillNotice;	

	void Awake(){
		m_pInstance = this;
	}

	// The next Main scene's upgrade window registers anew
	void OnDestroy(){
		event_SkillNotice = null;
	}

#region ChartBoost Callback
	/// <summary>
	/// Chartboost callbacks, subscribed in OnEnable. Display events show BgCollider and dismiss
	/// events hide it, for both interstitials and the more-apps page.
	/// </summary>
	void didDismissMoreApps(CBLocation location) {
		Debug.Log("didDismissMoreApps: " + location);
		CloseCollider();
	}

	void didDisplayMoreApps(CBLocation location) {
		Debug.Log("didDisplayMoreApps: " + location);
		ShowCollider();
	}

	void didDismissInterstitial(CBLocation location){
		Debug.Log("didDismissInterstitial: " + location);
		CloseCollider();
	}

	void didDisplayInterstitial(CBLocation location) {
		Debug.Log("didDisplayInterstitial: " + location);
		ShowCollider();
	}

	public void ShowCollider(){
		BgCollider.SetActive(true);
	}

	public void CloseCollider(){
		BgCollider.SetActive(false);
	}
#endregion



	/// <summary>
	/// Closes the settings panel only when it sits above y 0. A duration of zero makes Toggle snap
	/// at once, so RecoverTweenPosDuration must set 0.1 s back for later animated toggles.
	/// </summary>
	public void HideSetPanel(){
			if(m_SetPanel.localPosition.y > 0){
				m_TweenPos.duration = 0;
				m_TweenPos.Toggle();
			}
	}

	public void RecoverTweenPosDuration(){
		m_TweenPos.duration = 0.1f;
	}


#region PlayGame
	public void OnClick_ManualPlayGame(){
		HideSetPanel();
		
		Invoke("OnClick_PlayGame",0.02f);
	}

	public void OnClick_PlayGame(){
		windowMain.SetActive(false);
		HideWindowMain();
		InitModeSelcetWindowUI();
		Debug.LogWarning("当前每日登录奖励获取状况 : " +GameRunningData.m_pInstance.m_bIsGot);
		// While GameRunningData.m_bIsGot is false, the method stops here: the main window is
		// hidden but mode select is not shown.
		if(!GameRunningData.m_pInstance.m_bIsGot){
			return;
		}	
		windowSelectSceneBG.SetActive(true);
		windowSelectModeScene.SetActive(true);

		// Interstitials run only for players without m_bIsGiftBought. If none is cached, one is
		// requested so a later call can show it.
		if(!GameRunningData.m_pInstance.m_bIsGiftBought){
			if(Chartboost.hasInterstitial(CBLocation.Default)){
				Chartboost.showInterstitial(CBLocation.Default);
			}
			else{
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
		}	
			
	}

	void HideWindowMain(){
		// DontRequireReceiver stops Unity logging an error when the logo has no OnAnimStay
		// handler; the AnimBegin call in ShowWindowMain has no such option.
		m_Logo.SendMessage("OnAnimStay",SendMessageOptions.DontRequireReceiver);
		m_Logo.SetActive(false);
		windowMain.SetActive(false);
	}

	void ShowWindowMain(){
		windowMain.SetActive(true);
		m_Logo.SetActive(true);
		m_Logo.SendMessage("AnimBegin");
	}

#endregion

	public void OnClick_MoreGame(){
		Chartboost.showMoreApps(CBLocation.Default);
	}

	public void OnClick_TopAds(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.SolreMex.StoneDefense_GP");
	}

	public void RefreshVolumeSwitchState(){
		// The red line over the volume switch is shown when m_bCanChangeVolume is false.
		if(GameRunningData.m_pInstance.m_bCanChangeVolume){						
			m_RedLineWithVolumeSwitch.SetActive(false);
		}
		else{
			m_RedLineWithVolumeSwitch.SetActive(true);
		}
	}

#region display staff
	public void OnClick_ShowStaff(){		
		windowMain.SetActive(false);
		m_Logo.SetActive(false);
		m_StaffList.SetActive(true);			
	}

	public void OnClick_HideStaff(){
		m_StaffList.SetActive(false);
		windowMain.SetActive(true);
		m_Logo.SetActive(true);
	}	
#endregion

#region Select Manue
	void CloseAllWindowUnderModeSelect(){
		windowSroryMode.SetActive(false);
		windowBG_Items.SetActive(false);
		windowShop.SetActive(false);
		windowUpgade.SetActive(false);
		windowCurrencyShop.SetActive(false);
	}

	void CloseAllWindowWithModeSelct(){
		CloseAllWindowUnderModeSelect();
		windowSelectModeScene.SetActive(false);
	}

	/// <summary>
	/// Back button. From mode select it returns to the main screen. From any sub-window it returns
	/// to mode select, brings back the treasure button that PreShowItemsWindow hid, and refreshes
	/// the star and badge labels.
	/// </summary>
	public void OnClick_ReturnBack(){
		if(windowSelectModeScene.activeSelf){
			windowSelectSceneBG.SetActive(false);
			ShowWindowMain();
		}
		else{
			CloseAllWindowUnderModeSelect();

			windowSelectModeScene.SetActive(true);
			treasureButton.SetActive(true);
			InitModeSelcetWindowUI();
		}
	}
#endregion

	#region Story_Mode
	
	public void Open_StoryModeWindow(){
		windowSelectModeScene.SetActive(false);
		windowSroryMode.SetActive(true);
		ShowCurrentMaxLevel();
		OnClick_ShowLevelRate();		
	
		RandomShowGiftWindow();
	}

	public Transform m_CurrentMaxLvl;

	void ShowCurrentMaxLevel(){
		// Moves the marker under the first unrated level's button and centres it there with a zero
		// local position.
		m_CurrentMaxLvl.parent = m_LevelButtons[GetHighestLevel()].transform;
		m_CurrentMaxLvl.localPosition = Vector3.zero;		
	}

	void RandomShowGiftWindow(){
		// Random.value lies in [0,1]. Above 0.7 nothing shows. Otherwise, once index 4 has a
		// rating: 0.1 or less shows the free gift, above 0.1 up to 0.3 the new-soldier gift, and
		// above that the supremacy gift. Example: 0.25 shows the new-soldier gift.
		float kRand = Random.value;

		Debug.LogError("随机数是 :"+kRand);

		if(kRand > 0.7f){
			return;
		}
		if(GameRunningData.m_pInstance.m_LevelRates[4] == 0){
			return;
		}

		if(kRand <= 0.1f){
			CurrencyUIController.m_pInstance.ShowGift_Free();
		}
		else if(kRand > 0.1f && kRand <= 0.3f){
			CurrencyUIController.m_pInstance.ShowGift_NewSolider();
		}
		else{
			CurrencyUIController.m_pInstance.ShowGift_Supremacy();
		}
	}

	void InitModeSelcetWindowUI(){
		InitStarDataLbl();
		RefreshRedNotice();	
		AchievementUIController.m_pInstance.RefreshAch_RedNotice();
	}

	void InitStarDataLbl(){
		m_nStarNums = 0;
		// Sums the ratings of 96 levels; 288 is 96 times the three stars a button can show.
		// Example: 40 levels at 3 stars give 120/288.
		for(int i=0; i<LevelStaticData.LEVEL_COUNT; i++){
			m_nStarNums+=GameRunningData.m_pInstance.m_LevelRates[i];
		}
		m_StarDataLbl.text = m_nStarNums+"/"+288;
	}

	void RefreshRedNotice(){
		InitSkillRedNotice();
		InitShopBtnRedNotice();
	}

	void InitSkillRedNotice(){
		// Guarded because no handler may have subscribed yet; in that case the badge keeps its old
		// state.
		if(event_SkillNotice != null){
			ShowSkillNotice(event_SkillNotice());
		}
	}
	void InitShopBtnRedNotice(){
		if(delegate_GetShopBtnNoticeCount != null){
			ShowShopBtnRedNotice(delegate_GetShopBtnNoticeCount());
		}
	}


	void ResetSkillRedNotice(){
		m_SkillRedNotice.SetActive(false);
	}
	void ShowSkillNotice(int kSkillCount){
		ResetSkillRedNotice();
		if(kSkillCount > 0){
			m_SkillRedNotice.SetActive(true);
			m_SkillRedData.text = kSkillCount.ToString();
		}
	}

	void ResetShopRedNotice(){
		m_ShopBtnRedNotice.SetActive(false);
	}
	void ShowShopBtnRedNotice(int kItemCount){
		ResetShopRedNotice();
		if(kItemCount > 0){
			m_ShopBtnRedNotice.SetActive(true);
			m_ShopBtnRedData.text = kItemCount.ToString();
		}
	}

	public void OnClick_SelecetSurvivalMode(){
		// Index 23 is the 24th level. Survival opens once that level has a rating or the survival
		// unlock has been bought.
		if((GameRunningData.m_pInstance.m_LevelRates[23] <= 0) && !(GameRunningData.m_pInstance.m_IsSurvivalModeUnLocked)){
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			ShowReminder_SurvivalLocked();
			return;
		}

		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");

		GameRunningData.m_pInstance.m_bIsSurvivalMode = true;
		Application.LoadLevel("Game");
	}

	void ShowReminder_SurvivalLocked(){
		windowSurvivalModeLocked.SetActive(true);
	}

	public void OnClick_CloseSurvivalLockedWindow(){
		windowSurvivalModeLocked.SetActive(false);
	}

	public GameObject m_UnlockSurvival_CongratsWin;

	public void OnClick_UnlockSurvivalMode(){
		CurrencyUIController.m_pInstance.CloseAllGiftWin();
		PGIAPManager.sharedInstance.BuyItemTrigger(PAY_INDEX.PI_SURVIVAL_MODE,new EventResultWithPayItem(CallBack_BuyUnlockSurvivalModeSucceed),new EventResultWithPayItem(CurrencyUIController.m_pInstance.CallBack_BuyItemFailed));
	}	
	/// <summary>
	/// Sets and saves the unlock, then swaps the locked notice for the congratulation window.
	/// </summary>
	void CallBack_BuyUnlockSurvivalModeSucceed(PayItem kPayItem){		
		GameRunningData.m_pInstance.m_IsSurvivalModeUnLocked = true;		
		ProfileManager.GetInstance().SaveUnlockProfile();
		
		OnClick_CloseSurvivalLockedWindow();

		m_UnlockSurvival_CongratsWin.SetActive(true);	
	}

	public void OnClick_Close_UnlockSurvival_CongratsWin(){
		m_UnlockSurvival_CongratsWin.SetActive(false);
	}


	public void OnClick_SelectLevel(int kLevelId){
		// Level ids start at 1, and level n needs level n-1's rating at index n-2 unless all
		// levels were bought. Example: id 5 checks m_LevelRates[3]; ids 0 and 1 always pass.
		if((kLevelId >= 2) && (GameRunningData.m_pInstance.m_LevelRates[kLevelId - 2] == 0) && !(GameRunningData.m_pInstance.m_IsAllLevelUnLocked)){
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			ShowWin_UnlockAllLevel();
			return;
		}

		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
		GameRunningData.m_pInstance.m_nCurrentSelectLevel = kLevelId;
		GameRunningData.m_pInstance.m_bIsSurvivalMode = false;
		Application.LoadLevel("Game");
	}

	public GameObject m_Win_UnLockAllLevel;
	void ShowWin_UnlockAllLevel(){
		m_Win_UnLockAllLevel.SetActive(true);
	}	

	public void OnClick_UnlockAllLevel(){
		CurrencyUIController.m_pInstance.CloseAllGiftWin();
		PGIAPManager.sharedInstance.BuyItemTrigger(PAY_INDEX.PI_ALL_LEVEL,new EventResultWithPayItem(CallBack_BuyUnLockAllLevelSucceed),new EventResultWithPayItem(CurrencyUIController.m_pInstance.CallBack_BuyItemFailed));
	}

	void CallBack_BuyUnLockAllLevelSucceed(PayItem kPayItem){
		GameRunningData.m_pInstance.m_IsAllLevelUnLocked = true;
		// Redraws all stars, because LevelStarRateController shows them on every button once
		// m_IsAllLevelUnLocked is set.
		OnClick_ShowLevelRate();
		OnClock_CloseUnLockWin();
		ProfileManager.GetInstance().SaveUnlockProfile();
	}	

	public void OnClock_CloseUnLockWin(){
		m_Win_UnLockAllLevel.SetActive(false);
	}


	public void OnClick_ShowLevelRate(){
		// Sends each of the 96 buttons its own rating, so m_LevelButtons must hold at least 96
		// entries in level order.
		for(int i=0;i<LevelStaticData.LEVEL_COUNT;i++){
			m_LevelButtons[i].SendMessage("MSG_ShowStarRate",GameRunningData.m_pInstance.m_LevelRates[i]);
		}
	}

	public GameObject[] m_LevelButtons;
	#endregion


	#region ShopBtn
	public void OnClick_ShopBtn(){			
		if(windowShop.activeSelf && windowBG_Items.activeSelf){
			return;
		}

		PreShowItemsWindow();

		m_CandyLbl.text = GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_GemLbl.text = GameRunningData.m_pInstance.m_nGemNums.ToString();

		windowShop.SetActive(true);
		// Entering the shop clears the shop's own badge and recomputes the skill badge.
		m_ShopBtnRedNotice.SetActive(false);
		m_ShopUIController.SendMessage("MSG_InitItemUIInfo");
			
		InitSkillRedNotice();
	}

	void PreShowItemsWindow(){
		CloseAllWindowWithModeSelct();			

		windowBG_Items.SetActive(true);
		treasureButton.SetActive(false);		
	}

	#endregion

	#region UpgradeBtn

	public void OnClick_UpgradeBtn(){
		if(windowUpgade.activeSelf && windowBG_Items.activeSelf){
			return;
		}

		PreShowItemsWindow();

		windowUpgade.SetActive(true);
		
		// Mirrors the shop button: clears the skill badge, recomputes the shop badge, and sends
		// MSG_InitFirst only on the first open.
		m_SkillRedNotice.SetActive(false);
		m_UpgradeUIController.SendMessage("MSG_InitUIInfo");	

		if(m_bIsFirstTimeOpenSkillWindow){			
			m_UpgradeUIController.SendMessage("MSG_InitFirst");
			m_bIsFirstTimeOpenSkillWindow = false;
		}

		InitShopBtnRedNotice();
	}

	#endregion

	#region OpenCurrency

	public void OnClick_OpenCurrencyWindow(){
		if(windowCurrencyShop.activeSelf){
			return;
		}

		PreShowItemsWindow();

		// Gift state is initialised only on the first open by this controller instance.
		if(m_bIsFirstTimeOpenCurrencyWindow){
			m_CurrencyUIController.SendMessage("MSG_InitGitfState");
			m_bIsFirstTimeOpenCurrencyWindow = false;
		}

		windowCurrencyShop.SetActive(true);
		InitSkillRedNotice();
		InitShopBtnRedNotice();

		string kPrefix = "x ";

		m_CandyLbl.text = kPrefix+GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_GemLbl.text = kPrefix+GameRunningData.m_pInstance.m_nGemNums.ToString();;
	}
	#endregion


	public GameObject m_WinExit;		
	public GameObject m_Reminder;

	#region Exit
	public void OnClick_Cancel(){		
			m_WinExit.SetActive(false);		
			m_Reminder.SetActive(true);
	}

	public void OnClick_Exit(){
		// On the PC_GAME_BASE pay channel, exit goes through PayGameBase.ExitWithUI instead of the
		// in-game dialog.
		if(PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.PC_GAME_BASE){
			PayGameBase payBase = (PayGameBase)PGIAPManager.sharedInstance.payInfo;			
			payBase.ExitWithUI();
		}
		else{
			ShowWinExit();
		}		
	}

	public void QuitApp(){
		Application.Quit();
	}

	public void ShowWinExit(){
		m_Reminder.SetActive(false);
		m_WinExit.SetActive(true);	
		// Clears the flag that ShowGiftWhenExit sets when Escape is pressed.
		GameRunningData.m_pInstance.m_bExitClicked = false;
	}
	#endregion

	public void OnClick_SoundBtnClick(){
		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");			
	}

	public void OnClick_SoundBtnClickFail(){
		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");	
	}


	void RegisterEvent(){
	}

	#region registe chartboost
	/// <summary>
	/// Each subscription is paired with a removal in OnDisable, so a disabled controller gets no
	/// volume or ad callbacks.
	/// </summary>
	void OnEnable(){
		VolumeController.delegate_RefreshSwitchState += RefreshVolumeSwitchState;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;

	}

	void OnDisable(){
		VolumeController.delegate_RefreshSwitchState -= RefreshVolumeSwitchState;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
	}
	#endregion

	// Use this for initialization
	void Start () {
		RegisterEvent();

		// Must run before anything opens or closes windowCurrencyShop, including the reopen that
		// Update performs.
		InitCurrencyShopType();

		m_StaffAnimator = m_StaffList.GetComponent<Animator>();

		OnLoadToMainScene();		

		// Starts the half-second countdown that Update uses to reopen the last window.
		m_Timer = 0;

		PGIAPManager.sharedInstance.QueryInventory();		
	}

	void OnLoadToMainScene(){
		// On PC_GAME_BASE, m_bCanChangeVolume is set to the opposite of the channel's music
		// setting before OnClick_SwitchVolume runs. InitScript then runs for every channel.
		if(PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.PC_GAME_BASE){
			PayGameBase payBase = (PayGameBase)PGIAPManager.sharedInstance.payInfo;

			if(payBase.IsMusicEnabled()){
				GameRunningData.m_pInstance.m_bCanChangeVolume = false;
				VolumeController.m_pInstance.OnClick_SwitchVolume();
			}
			else{
				GameRunningData.m_pInstance.m_bCanChangeVolume = true;
				VolumeController.m_pInstance.OnClick_SwitchVolume();
			}				
		}
		
		VolumeController.m_pInstance.InitScript();		
		MusicController.m_pInstance.PlayMainSceneBGMusic();
		TimeScaleToos.SetTimeScale(1);
		LocalizationController.m_pInstance.InitDefaultLanguage();

		//统计进入游戏次数
		AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.GAME_START,1);
	}

	float m_Timer;

	/// <summary>
	/// Delay in seconds before Update restores the window named by m_nWhichWindow.
	/// </summary>
	float CALLBACK_TIME = 0.5f;

	//设置当前货币商店类型
	void InitCurrencyShopType(){
		if(SwitchController.m_pInstance.m_platform == _PlatForm.ANDROID){
			windowCurrencyShop = windowAndroidCurrencyShop;
		}
		else if(SwitchController.m_pInstance.m_platform == _PlatForm.IOS){
			windowCurrencyShop = windowIOSCurrencyShop;
		}
	}	

	public void ShowGiftWhenExit(){
		Debug.LogError("enterHelp:"+enterHelp);
		// Escape does nothing while help or any popup is open, so the gift never opens on top of
		// another window.
		if(!IsExitEnabled() || enterHelp){
			return;
		}
		GameRunningData.m_pInstance.m_bExitClicked = true;		
		//展示礼物
		float kRandValue = Random.value;
		if(kRandValue < 0.33f){
			CurrencyUIController.m_pInstance.ShowGift_NewSolider();
		}
		else if(kRandValue >= 0.33f && kRandValue < 0.66f){
			CurrencyUIController.m_pInstance.ShowGift_Angel();
		}
		else{
			CurrencyUIController.m_pInstance.ShowGift_Supremacy();
		}
	}
	/// <summary>
	/// True only when no currency, achievement, daily, upgrade, unlock or exit window is open.
	/// </summary>
	bool IsExitEnabled ()
	{
		if(CurrencyUIController.m_pInstance.IsThereAnyWinOpened()){			
			return false;
		}
		if(AchievementUIController.m_pInstance.IsAchWinOpened()){
			return false;
		}
		if(EveryDayUIController.m_pInstance.IsEveryDayWinOpened()){
			return false;
		}
		if(UpgradeUIController.m_pInstance.IsAnyUpgradeWinOpened()){
			return false;
		}
		if(m_Win_UnLockAllLevel.activeSelf || windowSurvivalModeLocked.activeSelf || m_UnlockSurvival_CongratsWin.activeSelf){		
			return false;
		}
		if(m_WinExit.activeSelf){
			return false;
		}

		return true;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			ShowGiftWhenExit();		
		}
		
		if(m_Timer >= CALLBACK_TIME){		
			return;
		}
		else{
			// Fires once, on the frame the timer crosses CALLBACK_TIME. Example with 0.2 s frames:
			// the timer goes 0, 0.2, 0.4; at 0.4 the sum 0.6 passes 0.5, so the window opens, and
			// the timer, now 0.6, keeps later frames out.
			if(m_Timer < CALLBACK_TIME && m_Timer+Time.deltaTime >= CALLBACK_TIME){
				switch(GameRunningData.m_pInstance.m_nWhichWindow){
				case 0:
					ShowWindowMain();
					Debug.Log("显示主窗口");
					break;
				case 1:
					WaitAndOpenStoryModeWindow();
					if(delegate_RefreshChapter != null && !GameRunningData.m_pInstance.m_bIsSurvivalMode){						
						// Each chapter holds 24 levels: (level-1)/24 in integer division sends
						// level 24 to chapter 0 and level 25 to chapter 1.
						delegate_RefreshChapter(m_Chapters[(GameRunningData.m_pInstance.m_nCurrentSelectLevel-1)/24],Vector3.zero);
					}
					break;
				case 2:
					WaitAndOpenShopWindow();
					break;
				case 3:
					WaitAndOpenUpgradeWindow();
					break;
				default:
					break;
				}
			}				
		}
		m_Timer+=Time.deltaTime;
	}
		
	public void WaitAndOpenStoryModeWindow(){		
		// OnClick_PlayGame first hides the main screen and refreshes the labels; the chosen window
		// then opens in place of mode select.
		OnClick_PlayGame();
		Open_StoryModeWindow();
	}

	public void WaitAndOpenShopWindow(){
		OnClick_PlayGame();
		OnClick_ShopBtn();
	}

	public void WaitAndOpenUpgradeWindow(){
		OnClick_PlayGame();
		OnClick_UpgradeBtn();
	}


#region Chapter
	public Transform[] m_Chapters;
	public static DelegateWithTwoPara delegate_RefreshChapter;
#endregion

#region About Multi Id
	/// <summary>
	/// Returns the index of the first level rated 0, or 95, the last of 96 buttons, when every
	/// level is rated. Example: ratings 3, 2, 0 give 2.
	/// </summary>
	int GetHighestLevel(){
		int kArraySize = GameRunningData.m_pInstance.m_LevelRates.Length;
		int kHighestLevel = -1;
		for(int i=0;i<kArraySize;i++){
			if(GameRunningData.m_pInstance.m_LevelRates[i] == 0){
				kHighestLevel = i;
				break;
			}
		}
		if(kHighestLevel == -1){
			kHighestLevel = 95;			
		}

		return kHighestLevel;
	}	
#endregion
}
