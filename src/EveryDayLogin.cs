/*
 * Tracks a daily login streak whose day boundary is a given hour, using a date string from the
 * server time source. On start and on each server time callback, it compares the stored last login
 * with that date. It then marks the reward as claimed, advances the day counter or resets it to
 * day one, and raises the refresh notice. GetLoginRewards pays the current day's candy and gems,
 * stamps the login time and saves the profile data.
 */
using UnityEngine;
using System;
using System.Globalization;

public class EveryDayLogin : MonoBehaviour {

	public static EveryDayLogin m_pInstance = null;

	public delegate void Delegate_Refresh_Notice();

	public event Delegate_Refresh_Notice event_refreshNotice;

	/// <summary>
	/// Returns 0 for the same reward day, 1 for the next, 2 for a longer gap, and -1 when the date
	/// string is empty. Days roll over at kHour: with kHour 3, a last login at 01:00 and a current
	/// hour of 04:00 on the same date give 1. The current hour comes from the local clock, not from
	/// kCurrentDate.
	/// </summary>
	private int GetDistanceDays(int kHour, string kCurrentDate)
	{
		DateTime lastDate = new DateTime();

		DateTime.TryParse(GameRunningData.m_pInstance.m_sLastLoginDay, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastDate);

		DateTime currentDate = new DateTime();
		string currentDateString = kCurrentDate;
		if (currentDateString == string.Empty)
		{
			return -1;
		}
		DateTime.TryParse(currentDateString, CultureInfo.InvariantCulture, DateTimeStyles.None, out currentDate);


		int days = (currentDate.Date - lastDate.Date).Days;//天

		int currentHour = DateTime.Now.Hour;//当前小时
		int lastHour = lastDate.Hour;

		if (days == 0)
		{
			if (lastHour < kHour && currentHour < kHour)//若最后登陆时间小于上面传过来要判断的时间，		//并且当前时间小于上面传过来要判断时间
				return 0;//则为同一天
			else if (lastHour < kHour && currentHour >= kHour)//但当前时间大于等于上面传过来要判断时间
				return 1;//则为昨天
			else if (lastHour >= kHour)
				return 0;
		}
		else if (days == 1)
		{
			if (currentHour < kHour)//则为今天(昨天)
				return 0;
			else
				return 1;//则为昨天
		}
		else
			return 2;

		return -1;
	}

	private void ResetEveryDayLogin()
	{
		GameRunningData.m_pInstance.m_nCurrentDay = 1;
	}

	private void UpdateNextDayLogin()
	{
		Debug.Log("UpdateNextDayLogin");
		
		// Wraps with modulo; with TOTAL_DAYS of 7, day 3 becomes 4 and day 7 becomes 1.
		GameRunningData.m_pInstance.m_nCurrentDay = (GameRunningData.m_pInstance.m_nCurrentDay % Common.TOTAL_DAYS) + 1;
		
		if (GameRunningData.m_pInstance.m_nCurrentDay == 1)
		{
			ResetEveryDayLogin();
		}
	}

	public void GetLoginRewards()
	{
		int dayCount = GameRunningData.m_pInstance.m_nCurrentDay;
		
		// Adding 0.5 before the cast rounds a non-negative float to the nearest integer. The table
		// is indexed from day 1, so m_nCurrentDay must be at least 1.
		int candyNum = (int)(Common.EVERYDAY_AWARDS[dayCount - 1].x + 0.5f);//获得当天的糖果数量
		int gemNum = (int)(Common.EVERYDAY_AWARDS[dayCount - 1].y + 0.5f);//获得当天的宝石数量
		
		MainSceneCurrencyShop.GetInstance().GetCandy(candyNum);//增加糖果
		MainSceneCurrencyShop.GetInstance().GetGem(gemNum);//增加宝石
		
		GameRunningData.m_pInstance.m_bIsGot = true;//已领取
		GameRunningData.m_pInstance.m_sLastLoginDay = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
		
		ProfileManager.GetInstance().SaveEveryDayLoginInfo();
		
		if (dayCount == Common.TOTAL_DAYS)//每完成7天登录成就
		{
			AchievementManager.GetInstance().CountAchData(ACHIEVEMENT_TYPE.FULL_EVERYDAY_LOGIN, 1);
		}
	}



	private void InitEveryDayLogin(string kCurrentDate)
	{
		int days = GetDistanceDays(3, kCurrentDate);

		if (days == 0)//还是同一天不处理
		{
			GameRunningData.m_pInstance.m_bIsGot = true;
		}
		else if (days == 1)//昨天登陆，则登陆计数原来加一
		{
			GameRunningData.m_pInstance.m_bIsGot = false;
			
			UpdateNextDayLogin();
		}
		else if (days == 2)//久未登录，登陆计数器重置
		{
			GameRunningData.m_pInstance.m_bIsGot = false;
			
			ResetEveryDayLogin();
		}

		if (event_refreshNotice != null)
		{
			event_refreshNotice();
		}
	}

	void Awake () {
		m_pInstance = this;
	}

	// Use this for initialization
	void Start () {
		InitEveryDayLogin(ServerTime.m_pIns.DateString);

		if (event_refreshNotice != null)
		{
			event_refreshNotice();
		}
	}

	private void HandleOnGetServerTimeSuccess(string[] strs)
	{
		InitEveryDayLogin(strs[0]);
	}

	private void HandleOnGetServerTimeFailed(string[] strs)
	{
		InitEveryDayLogin(strs[0]);
	}

	void OnEnable()
	{
		ServerTime.OnGetServerTimeSuccess += HandleOnGetServerTimeSuccess;
		ServerTime.OnGetServerTimeFailed += HandleOnGetServerTimeFailed;
	}

	void OnDisable()
	{
		ServerTime.OnGetServerTimeSuccess -= HandleOnGetServerTimeSuccess;
		ServerTime.OnGetServerTimeFailed -= HandleOnGetServerTimeFailed;
	}
}
