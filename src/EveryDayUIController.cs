/*
 * Runs the daily-login reward window of the select scene. Opening it notes in m_nWindowFlag
 * whether mode select, level select or neither was showing, hides that window and the side
 * buttons, and closing restores them. Claiming a reward always closes the window first, then
 * grants it only if GameRunningData says today's is not yet taken. RefreshEveryDayLoginUI paints
 * the seven-day strip from the current day and the claimed flag. Start subscribes the red-dot
 * refresh to EveryDayLogin's notice event, so that instance must exist by then.
 */
using UnityEngine;

public class EveryDayUIController : MonoBehaviour {
	public UILabel m_nCandyLbl; //银币数量的文本
	public UILabel m_nGemLbl; //金币数量文本
	public UISprite[] m_daySpriteBG;//7天登录，每天闪电的图片数组
	public UILabel[] m_LoginRewardslbl; //每一天的显示
	public GameObject[] m_OkFlag;//已经领取的标志
	public GameObject m_ItemShopWindowBtn; //道具商的按钮
	public GameObject m_CurrencyShopWindowBtn; //钱庄的按钮
	public GameObject m_UpgradeWindowBtn; //科技树按钮
	public GameObject m_BackBtn; //返回按钮，只在关卡选择界面可以看到
	public GameObject m_TreasureBtn; //宝刀，在玩家完成一轮游戏以后可以打开
	public GameObject m_WinSlecetSceneBG;//资源所在的游戏物体
	public GameObject m_ModeSlectWindow;
	public GameObject m_LevelSelectWindow;
   	//每日登陆奖励部分的组件
	public GameObject m_EveryDayLoginWindow; //每日登陆奖励，窗口
	public GameObject m_RedNotice; //提示玩家领取的红点
	public GameObject m_TreasureLit; //从游戏界面进入每日登陆奖励的时候首先打开的界面
	public GameObject m_WindowLit; //如果从其他界面进入每日登陆奖励窗口会出现的逐亮光圈
	public static EveryDayUIController m_pInstance = null;

	/// <summary>
	/// 1 means mode select was open, 2 level select, 3 neither; at its default 0, closing only
	/// restores the buttons.
	/// </summary>
	int m_nWindowFlag;//用来记录打开每日登陆奖励先的窗口，如果关闭就返回到正确的状态

	// Use this for initialization
	void Start () {
		RegisterEvent ();
	}

	void Awake()
	{
		// Set in Awake so other scripts can reach this instance from their Start.
		m_pInstance = this;
	}
	//以下是每日登陆相关的
	public bool IsEveryDayWinOpened()
	{
		return m_EveryDayLoginWindow.activeSelf;
	}

	public void RefreshCurrencyUI()//刷新货币显示
	{
		m_nCandyLbl.text = "X " + GameRunningData.m_pInstance.m_nCandyNums;
		m_nGemLbl.text = "X " + GameRunningData.m_pInstance.m_nGemNums;
	}
	void UpdateUI(bool kIsShow){
		//负责这个actieve会对其下所有的子物体产生作用
		m_ItemShopWindowBtn.SetActive(kIsShow);
		m_CurrencyShopWindowBtn.SetActive(kIsShow);
		m_UpgradeWindowBtn.SetActive(kIsShow);
		m_BackBtn.SetActive(kIsShow);
		m_TreasureBtn.SetActive(kIsShow);
		// Redraws the day strip on every open and close, so it follows the latest claimed state.
		RefreshEveryDayLoginUI ();
	}

	public void OnClick_GetLoginReward()//点击图片领取登录奖励，并关闭窗口
	{
		// Closing comes before the claimed check, so the click dismisses the window even when
		// there is nothing to grant.
		Close_EveryDayLoginWindow ();
		if(GameRunningData.m_pInstance.m_bIsGot)
		{
			return;
		}
		// The flag is set before granting, so a repeated click returns at the check above.
		GameRunningData.m_pInstance.m_bIsGot = true;
		EveryDayLogin.m_pInstance.GetLoginRewards ();
		MainSceneSoundController.m_pInstance.PlaySoundByName ("Star3_Light"); 
		//刷新Ui
		RefreshCurrencyUI ();
		m_RedNotice.SetActive (false);
		m_TreasureLit.SetActive (false);
		m_WindowLit.SetActive (false);
	}
	public void OnClick_PlayGameToEveryDayLoginWin()//从游戏界面直接点击“开始游戏”进入每日登录界面
	{
		if(GameRunningData.m_pInstance.m_bIsGot)
		{
			return;
		}
		// Invoke looks the method up by its name string, so renaming OnClick_OpenEveryDayLogin
		// breaks this delay.
		Invoke ("OnClick_OpenEveryDayLogin",0.05f);
	}

	public void OnClick_OpenEveryDayLogin()//显示窗口
	{
		if(m_ModeSlectWindow.activeSelf){
			m_nWindowFlag = 1;
			m_ModeSlectWindow.SetActive(false);
		}else if(m_LevelSelectWindow.activeSelf){
			m_nWindowFlag=2;
			m_LevelSelectWindow.SetActive(false);
		}else if(!m_ModeSlectWindow.activeSelf && !m_LevelSelectWindow.activeSelf){
			m_nWindowFlag=3;
		}
		UpdateUI (false);
		m_EveryDayLoginWindow.SetActive (true);
	}

	void Close_EveryDayLoginWindow()//关闭窗口对应的逻辑
	{
		m_EveryDayLoginWindow.SetActive (false);
		Debug.Log ("当前的windowflag是 : " + m_nWindowFlag);
		UpdateUI (true);//负责这个actieve会对其下所有的子物体产生作用
		if(m_nWindowFlag==1)
		{
			m_ModeSlectWindow.SetActive(true);
		}
		else if(m_nWindowFlag==2)
		{
			m_LevelSelectWindow.SetActive(true);
		}
		else if(m_nWindowFlag==3)
		{
			m_WinSlecetSceneBG.SetActive(true);
			m_ModeSlectWindow.SetActive(true);
		}
	}
	public void RefreshEveryDayLoginUI()//刷新每日登陆界面的Ui
	{
		Debug.Log ("_currentDay is : " + GameRunningData.m_pInstance.m_nCurrentDay);
		// m_nCurrentDay is 1-based. For day 3, index is 2: days 0 and 1 show as claimed, day 2
		// shows its reward or a tick, and days 3 and up show future rewards.
		int index = GameRunningData.m_pInstance.m_nCurrentDay -1;//当前是第index 天，也表示前index天已经领取了。。。除非是是当日已经领取了。。。
		Debug.Log ("当前登录的是第 : " + (index + 1) + " 天");
		Debug.Log ("当前是否已经领取过登录奖励" + GameRunningData.m_pInstance.m_bIsGot);
		for(int i = 0; i < index; i++)
		{
			//前面index天已经领取了。。都直接设置为已经领取的状态
			m_LoginRewardslbl[i].text = string.Empty;
			m_OkFlag[i].SetActive(true);
			m_daySpriteBG[i].spriteName = "03_UI_Daily_IconA";
		}
		if(GameRunningData.m_pInstance.m_bIsGot)
		{
			m_LoginRewardslbl[index].text = string.Empty;
			m_daySpriteBG[index].spriteName = "03_UI_Daily_IconA";
			m_OkFlag[index].SetActive(true);
		}
		else
		{
			m_OkFlag[index].SetActive(false);
			// Shows the larger of the award's two components. The +0.1f keeps float error from
			// truncating, so 49.999 becomes 50.
			int currentDayReward = (int)(Mathf.Max(Common.EVERYDAY_AWARDS[index].x,Common.EVERYDAY_AWARDS[index].y)+0.1f);
			m_LoginRewardslbl[index].text = currentDayReward.ToString();
			m_daySpriteBG[index].spriteName = "03_UI_Daily_IconB";
		}
		// Later days always use icon A with their reward, and only today uses icon B while
		// unclaimed.
		for(int j = index+1; j < Common.TOTAL_DAYS; j++)
		{
			m_OkFlag[j].SetActive(false);
			int otherDayReward = (int)(Mathf.Max(Common.EVERYDAY_AWARDS[j].x,Common.EVERYDAY_AWARDS[j].y)+0.1f);
			m_LoginRewardslbl[j].text = otherDayReward.ToString();
			m_daySpriteBG[j].spriteName = "03_UI_Daily_IconA";
		}
	}

	public void RefreshEveryDayNoticeUI()//刷新红点
	{
		if(GameRunningData.m_pInstance.m_bIsGot)//如果已经领取了，把提示Ui设置为非激活状态
		{
			m_RedNotice.SetActive(false);
			m_TreasureLit.SetActive(false);
			m_WindowLit.SetActive(false);
		}
		else
		{ //如果没有领取,把每日登陆奖励的红点提示打开
			m_RedNotice.SetActive(true);
			m_TreasureLit.SetActive(true);
			m_WindowLit.SetActive(true);
		}
	}
	
	/// <summary>
	/// Runs in Start rather than Awake, so EveryDayLogin.m_pInstance has a chance to be assigned
	/// first.
	/// </summary>
	void RegisterEvent()  
	{
		EveryDayLogin.m_pInstance.event_refreshNotice += RefreshEveryDayNoticeUI;
	}
}
