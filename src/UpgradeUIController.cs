/*
 * Drives the skill upgrade screen for three skill types (fence, lightning, buff), each with three
 * groups, reading and writing per-group levels in GameRunningData.m_pInstance. Selecting a skill
 * stores its type and 1-based group, then ShowTitleInfo caches that skill's level in
 * m_nCurrentSkillLevel, which the content, price, upgrade and equip code read afterwards. The
 * upgrade button checks max level, prerequisite and currency before opening an info window.
 * Confirming either upgrades directly or goes through an in-app purchase, after which Upgrade
 * raises the level, equips the skill, spends currency, redraws and saves. Start must run first so
 * the localization fields and name tables exist before any Show method uses them.
 */
using UnityEngine;
using System.Collections.Generic;


public class UpgradeUIController : MonoBehaviour 
{
    /// <summary>
    /// Signature for opening a purchase recommendation with the currency type to buy and the
    /// amount; OnClick_UpgradeBtn invokes the static field only when it is non-null and currency
    /// falls short.
    /// </summary>
    public delegate void Delegate_OpenRecommendWin(CurrencyUIController.BUY_ITEM_TYPE kItemType, int kNeedNum);
    public static Delegate_OpenRecommendWin delegate_OpenRecommendWin = null;

	// 最上层，关于技能最上层窗口 ---------------------
	public GameObject windowUpgradeMax;
	public GameObject windowLevelNoSatis;
	public GameObject windowLevelUpgradeInfo;
	public GameObject windowUpgradeSuccess;

    // 技能Sprite的昏暗控制
	public UI2DSprite[] m_FenceUpgradeSprite;
	/// <summary>
	/// Like the fence sprites above, these per-type arrays hold three buttons indexed by group - 1,
	/// and their positions are the targets for the selection frame and the equip markers.
	/// </summary>
	public UI2DSprite[] m_LightningUpgradeBtns;
	public UI2DSprite[] m_BuffUpgradeBtns;
    
    /// <summary>
    /// Level number labels per group; RefreshLevelLabelInfo loops over m_FenceLvLable.Length and
    /// uses the same index into the other label, object and level arrays, so all of them must be at
    /// least that long.
    /// </summary>
    public UILabel[] m_FenceLvLable;
    public UILabel[] m_LightningLvLable;
    public UILabel[] m_BuffLvLabel;

    /// <summary>
    /// Objects holding each level label; they are hidden while the matching level is 0.
    /// </summary>
    public GameObject[] m_FenceLbl;
    public GameObject[] m_LightningLbl;
    public GameObject[] m_BuffLbl;
	/// <summary>
	/// Nine entries laid out as fence groups at 0-2, lightning at 3-5 and buff at 6-8, so the index
	/// is group - 1 plus 3 per type; an entry is shown when CanUpgrade accepts that skill.
	/// </summary>
	public GameObject[] m_RedNotice;
	/// <summary>
	/// Same nine-slot layout as m_RedNotice; a frame is lit when the prerequisite group has reached
	/// its required level and turned off once the skill itself is at level 6.
	/// </summary>
	public GameObject[] m_BgShinningFrame;


    
	/// <summary>
	/// Index 0 shows the candy total and index 1 the gem total, each prefixed by m_CurrenyPreX.
	/// </summary>
	public UILabel[]    m_Currency;
	public UILabel[]    m_TotalCurrency;

	private string m_CurrenyPreX					  = "x ";


	/// <summary>
	/// Connector sprites for the fence, lightning and buff columns, three each; RefreshLinesState
	/// grays them all and then switches each to NormalShader once its group's level reaches
	/// m_LineStateLevels.
	/// </summary>
	public UI2DSprite[] m_LineColumn_01;
	public UI2DSprite[] m_LineColumn_02;
	public UI2DSprite[] m_LineColumn_03;



	
	/// <summary>
	/// Moved onto the selected skill's button by ShowSelectedState.
	/// </summary>
	public GameObject m_SelectedFrameSprite; // 当前选择的框体

	public UILabel     m_TitleLabel;         // 标题
	
	public UILabel     m_ContentLabel;       // 描述
	public UILabel     m_RequirementLabel;   // 技能的要求
	
	public GameObject  m_LeftCandySprite;    // 价格糖果
	public GameObject  m_LeftGemSprite;      // 价格钻石
	public GameObject  m_RightSprite;        // 额外货币
    /// <summary>
    /// Price container, hidden together with the currency sprites when no cost is shown.
    /// </summary>
    public GameObject  m_PriceLbl;

	public UILabel     m_LeftLabel;          // 糖果、钻石所需数量
	public UILabel     m_RightLabel;
    public UILabel     m_SkillInfoTitle;
    public UILabel     m_SkillInfoContent;
    public UILabel     m_SkillSuccessLbl;
    
    /// <summary>
    /// Positioned by SetEquipUIPos at a fixed offset from the equipped skill's button.
    /// </summary>
    public GameObject   m_FenceEquipSprite;      // 防御术说明选择框
	public GameObject   m_LightningEquipSprite;  // 闪电术说明选择框
	public GameObject   m_BuffEquipSprite;       // 增强术说明选择框

    /// <summary>
    /// English names indexed by group - 1; ShowRequirement reads them at the prerequisite group
    /// index to build strSkillRename.
    /// </summary>
    private string[]  FENCE_NAMES                  = new string[]{"PumpKin Fence", "Spiked Fence", "Dragon's Fence"};
    private string[]  LIGHTNING_NAMES              = new string[]{"Lightning", "Lightning Impulse", "Thunder Storm"};
    private string[]  BUFF_NAMES                   = new string[]{"Bombers' Camp", "Candy Heaven", "Gem World"};


    /// <summary>
    /// Assigned in the inspector; GrayShader marks unlearned skills and unmet connectors,
    /// NormalShader marks learned ones.
    /// </summary>
    public Shader     GrayShader                   = null;
    public Shader     NormalShader                 = null;
    
    
	/// <summary>
	/// Selection state; the group is 1-based (1 to 3) and stays 0 until a skill is first selected,
	/// which MSG_InitUIInfo checks before showing the title.
	/// </summary>
	private SKILL_TYPE m_CurrentSelectedSkillType  = SKILL_TYPE.SKILL_FENCE;
	private int        m_nCurrentSelectedSkillGroup= 0;
	/// <summary>
	/// Cached level of the selected skill, written only by ShowTitleInfo, so it is stale until
	/// ShowTitleInfo runs after a selection change or an upgrade.
	/// </summary>
	private int        m_nCurrentSkillLevel        = 0;

    
	
	/// <summary>
	/// Level the previous group must reach to unlock a group, indexed by group - 1: group 1 needs
	/// nothing, groups 2 and 3 need the group before them at level 4 or more.
	/// </summary>
	private int[]      m_SkillRequirements         = new int[]{0, 4, 4};
	/// <summary>
	/// Recomputed by ShowSpriteInfo; true only while group 3 at level 5 is selected, the state
	/// IsNeedPaySkill routes through a purchase.
	/// </summary>
	private bool       m_bIsHideCurrencyUI         = false;



    /// <summary>
    /// Requirement label colors, written as 0-255 components divided by 255: (83, 255, 51) when the
    /// prerequisite is met and (255, 42, 6) when it is not.
    /// </summary>
    Color m_RequirementOkColor    = new Color(83.0f / 255, 1f, 51.0f / 255);
    Color m_RequirementNoOkColor  = new Color(1.0f, 42.0f / 255, 6.0f / 255);

    /// <summary>
    /// Skill names with rows indexed by the SKILL_TYPE cast and columns by group - 1;
    /// InitSkillLanguage maps this table and the Chinese one to their languages.
    /// </summary>
    string[,]  SKILL_NAMES                   
    = new string[,]{{"PumpKin Fence", "Spiked Fence", "Dragon's Fence"}, {"Lightning", "Lightning Impulse", "Thunder Storm"}, {"Bombers' Camp", "Candy Heaven", "Gem World"}};
    string[,] SKILL_NAMES_CN 
    = new string[,] { { "南瓜栅栏", "尖刺栅栏", "龙之逆鳞" }, { "闪电术", "闪电脉冲", "雷云风暴" }, { "炸弹人训练营", "糖果天堂", "宝石世界" } };

    /// <summary>
    /// Indexed by skill level 0 to 6 and substituted into lightning descriptions; level 0 maps to
    /// an empty string, matching the branches that use a template without numbers at level 0.
    /// </summary>
    string[] TIMES_NAMES                   = new string[]{string.Empty, "Once", "Once", "Once", "Once", "Twice", "Twice"};
    string[] TIMES_NAMES_CN
    = new string[] { string.Empty, "一", "一", "一", "一", "两", "两" };


	

	/// <summary>
	/// Level each group must reach before its connector sprite leaves gray; for example fence group
	/// 3 needs level 5, groups 1 and 2 need level 4.
	/// </summary>
	int[] m_LineStateLevels                =  new int[]{4, 4, 5};


	/// <summary>
	/// Built in Start through InitLocal and keyed by
	/// LocalizationController.m_pInstance.m_DefaultLanguage; a language with no entry makes the
	/// lookup throw KeyNotFoundException.
	/// </summary>
	Dictionary<LANGUAGE_TYPE, string[,]>  m_SkillNamesDic = null;
	Dictionary<LANGUAGE_TYPE, string[]>   m_SkillNumsDic  = null;


	/// <summary>
	/// UILocalize components of the dynamic labels; each method sets value to load a localized
	/// string into the label before calling LabelTool.ReplaceLblStr on the same label.
	/// </summary>
	UILocalize m_RequireLblLoc;
	UILocalize m_SkillTitleLoc;
	UILocalize m_ContentLoc;
	UILocalize m_SkillSuccessLoc;
    UILocalize m_SkillInfoTitleLoc;
    UILocalize m_SkillInfoContentLoc;
    
    /// <summary>
    /// Confirm button text; RefreshSkillUpgradeInfo resets it on every open and swaps it for the
    /// group 3 level 5 purchase.
    /// </summary>
    public UILabel m_OkLbl;
	
    


	


    // 判断是否有技能的升级窗口打开着
    public bool IsAnyUpgradeWinOpened()
    {
        // True when any of the four modal windows is active; activeSelf looks only at each
        // window's own flag, not at its parents.
        if (windowUpgradeMax.activeSelf || windowLevelNoSatis.activeSelf || windowLevelUpgradeInfo.activeSelf 
        || windowUpgradeSuccess.activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Static handle set in Awake; with more than one instance, the last one to wake wins.
    /// </summary>
    public static UpgradeUIController m_pInstance = null;
    private void Awake()
    {
        m_pInstance = this;
    }
	


	/// <summary>
	/// Callers pass a 1-based group. ShowTitleInfo must run before ShowContentInfo and
	/// ShowCurrencyInfo because it refreshes m_nCurrentSkillLevel, which both read.
	/// </summary>
	public void OnClick_SkillBtn(SKILL_TYPE kSkillType, int kGroup)
	{
        

		m_CurrentSelectedSkillType     = kSkillType;
		m_nCurrentSelectedSkillGroup   = kGroup;
	

		ShowSelectedState();
		ShowTitleInfo();
		ShowContentInfo();
		ShowRequirement();
		ShowCurrencyInfo();
	}



    #region Initiation -------------------------------------------------
	// 初始化界面
    public void MSG_InitUIInfo()
    {
       

		RefreshLevelLabelInfo();

		// The title is re-shown only once a group has been chosen, because ShowTitleInfo indexes
		// group - 1 and group 0 would give index -1.
		if (m_nCurrentSelectedSkillGroup != 0)
		{
			ShowTitleInfo();
		}
    }

    public void MSG_InitFirst()
    {
       

		
		// Selecting fence group 1 first gives the title, content, requirement and price panels a
		// valid state and sets m_nCurrentSkillLevel.
		OnClick_SkillBtn(SKILL_TYPE.SKILL_FENCE, 1);
		InitEquipState();
		RefreshSkillSpriteState();
		RefreshLinesState();
		
		
		// Each pair clears all nine slots first and then lights those that qualify.
		SetBackState_SkillSatisfyCurrency();
		InitSkillStateSatisfyCurrency();
		

		SetBackState_SkillSatisfyRequirement();
		InitSkillStateSatisfyRequirement();
    }




	// 改变技能背后的背景框的状态: 满足等级要求
	private void SetBackState_SkillSatisfyRequirement()
	{
		// The fixed count of nine matches three types times three groups.
		for (int i = 0; i < 9; ++i)
		{
			m_BgShinningFrame[i].SetActive(false);
		}
	}

	// 初始化技能背后的背景状态，满足后，显示特殊帧效果
	private void InitSkillStateSatisfyRequirement()
	{
		// Mathf.Max(i - 1, 0) picks the prerequisite level: i = 0 reads group 1 against
		// requirement 0, which any level of 0 or more passes; i = 1 reads group 1 and i = 2 reads
		// group 2, each against 4.
		for (int i = 0; i < 3; ++i)
		{
			int nFenceLevel      = GameRunningData.m_pInstance.m_CurrentFenceLevels[Mathf.Max(i - 1, 0)];
			int nLightningLevel  = GameRunningData.m_pInstance.m_CurrentLightningLevels[Mathf.Max(i - 1, 0)];
			int nBuffLevel       = GameRunningData.m_pInstance.m_CurrentBuffLevels[Mathf.Max(i - 1, 0)];


			// 前置要求
			if (nFenceLevel >= m_SkillRequirements[i])
			{
				m_BgShinningFrame[i].SetActive(true);
			}
			if (nLightningLevel >= m_SkillRequirements[i])
			{
				m_BgShinningFrame[i + 3].SetActive(true);
			}
			if (nBuffLevel >= m_SkillRequirements[i])
			{
				m_BgShinningFrame[i + 6].SetActive(true);
			}


			// A skill already at level 6 has nothing left to unlock, so its frame is turned off
			// even when the prerequisite is met.
			if (GameRunningData.m_pInstance.m_CurrentFenceLevels[i] == 6)
			{
				m_BgShinningFrame[i].SetActive(false);
			}

			if (GameRunningData.m_pInstance.m_CurrentLightningLevels[i] == 6)
			{
				m_BgShinningFrame[i + 3].SetActive(false);
			}

			if (GameRunningData.m_pInstance.m_CurrentBuffLevels[i] == 6)
			{
				m_BgShinningFrame[i + 6].SetActive(false);
			}
		}
	}


	// 改变技能背后的背景框的状态: 满足货币要求
	private void SetBackState_SkillSatisfyCurrency()
	{
		// 9个技能
		for (int i = 0; i < 9; ++i)
		{
			m_RedNotice[i].SetActive(false);
		}
	}

	private void InitSkillStateSatisfyCurrency()
	{
		// CanUpgrade takes 1-based groups, hence i + 1, while the notice slots use i plus 3 per
		// type.
		for (int i = 0; i < 3; ++i)
		{
			if (CanUpgrade(SKILL_TYPE.SKILL_FENCE, i + 1))
			{
				m_RedNotice[i].SetActive(true);
			}
			else
			{
				m_RedNotice[i].SetActive(false);
			}

			if (CanUpgrade(SKILL_TYPE.SKILL_LIGHTNING, i + 1))
			{
				m_RedNotice[i + 3].SetActive(true);
			}
			else
			{
				m_RedNotice[i + 3].SetActive(false);
			}

			if (CanUpgrade(SKILL_TYPE.SKILL_BUFF, i + 1))
			{
				m_RedNotice[i + 6].SetActive(true);
			}
			else
			{
				m_RedNotice[i + 6].SetActive(false);
			}
		}
	}



	// 更新技能已装备的状态
	private void InitEquipState()
	{
		// Casting the equipped type to int selects the matching button, so each enum's values must
		// line up with group - 1, as Upgrade and OnClick_EquipSkill assume when they cast group -
		// 1 back.
		SetEquipUIPos(m_FenceEquipSprite, m_FenceUpgradeSprite[(int)GameRunningData.m_pInstance.m_CurrentFenceType].transform.position);
		SetEquipUIPos(m_LightningEquipSprite, m_LightningUpgradeBtns[(int)GameRunningData.m_pInstance.m_CurrentLightningType].transform.position);
		SetEquipUIPos(m_BuffEquipSprite, m_BuffUpgradeBtns[(int)GameRunningData.m_pInstance.m_CurrentBuffType].transform.position);
	}


    // ----------------------------------------------------------------
	// 更新技能UI显示信息(等级，货币数)
    private void RefreshLevelLabelInfo()
    {
		// Text and visibility come from the same level arrays; a level of 0 hides the label object
		// instead of showing 0.
		for (int i = 0; i < m_FenceLvLable.Length; ++i)
		{
            // 是否显示技能等级
			m_FenceLvLable[i].text       = GameRunningData.m_pInstance.m_CurrentFenceLevels[i].ToString(); 
			m_LightningLvLable[i].text   = GameRunningData.m_pInstance.m_CurrentLightningLevels[i].ToString(); 
			m_BuffLvLabel[i].text        = GameRunningData.m_pInstance.m_CurrentBuffLevels[i].ToString();


            bool bIsShow = GameRunningData.m_pInstance.m_CurrentFenceLevels[i] == 0 ? false : true;
            m_FenceLbl[i].SetActive(bIsShow);

            bIsShow = GameRunningData.m_pInstance.m_CurrentLightningLevels[i] == 0 ? false : true;
            m_LightningLbl[i].SetActive(bIsShow);

            bIsShow = GameRunningData.m_pInstance.m_CurrentBuffLevels[i] == 0 ? false : true;
            m_BuffLbl[i].SetActive(bIsShow);
		}

		
		// Both label arrays show the same candy and gem totals with the same prefix.
		m_Currency[0].text           = m_CurrenyPreX + GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_Currency[1].text           = m_CurrenyPreX + GameRunningData.m_pInstance.m_nGemNums.ToString();

		
		m_TotalCurrency[0].text      = m_CurrenyPreX + GameRunningData.m_pInstance.m_nCandyNums;
		m_TotalCurrency[1].text      = m_CurrenyPreX + GameRunningData.m_pInstance.m_nGemNums;
    }


	// 刷新技能Sprite的状态
	private void RefreshSkillSpriteState()
	{
		// Unlearned skills (level 0) are drawn with GrayShader, learned ones with NormalShader.
		for (int i = 0; i < m_FenceUpgradeSprite.Length; ++i)
		{
			if (GameRunningData.m_pInstance.m_CurrentFenceLevels[i] > 0)
			{
				m_FenceUpgradeSprite[i].shader  = NormalShader;
			}
			else
			{
				m_FenceUpgradeSprite[i].shader  = GrayShader;
			}



			if (GameRunningData.m_pInstance.m_CurrentLightningLevels[i] > 0)
			{
				m_LightningUpgradeBtns[i].shader  = NormalShader;
			}
			else
			{
				m_LightningUpgradeBtns[i].shader  = GrayShader;
			}



			if (GameRunningData.m_pInstance.m_CurrentBuffLevels[i] > 0)
			{
				m_BuffUpgradeBtns[i].shader  = NormalShader;
			}
			else
			{
				m_BuffUpgradeBtns[i].shader  = GrayShader;
			}
		}
	}

    // ----------------------------------------------------------------
	// 在升级成功后，去刷新UI界面中的信息
	private void RefreshAfterUpgrade()
	{
		// Order matters: ShowTitleInfo refreshes m_nCurrentSkillLevel to the raised level before
		// ShowContentInfo and ShowCurrencyInfo read it, and the notice and frame passes run last
		// against the new levels.
		RefreshLevelLabelInfo();
        RefreshSkillSpriteState();
		

		// 窗口2.
		ShowTitleInfo();
		ShowContentInfo();
		ShowCurrencyInfo();
		RefreshLinesState();
		InitSkillStateSatisfyCurrency();
		InitSkillStateSatisfyRequirement();
	}








	#endregion
	//-----------------------------------------------------------------------
	#region 中间的技能标题、描述、所需数等信息
	// 刷新选中状态的显示
	private void ShowSelectedState()
	{
		// Moves the frame onto the selected button; the group is 1-based, so group 1 maps to index
		// 0.
		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:
			
			m_SelectedFrameSprite.transform.position = m_FenceUpgradeSprite[m_nCurrentSelectedSkillGroup - 1].transform.position;

			break;
		case SKILL_TYPE.SKILL_LIGHTNING:

			m_SelectedFrameSprite.transform.position = m_LightningUpgradeBtns[m_nCurrentSelectedSkillGroup - 1].transform.position;
			
			break;
		case SKILL_TYPE.SKILL_BUFF:

			m_SelectedFrameSprite.transform.position = m_BuffUpgradeBtns[m_nCurrentSelectedSkillGroup - 1].transform.position;
			
			break;
		default:
			break;
		}
	}

	




	// ------------------ 显示标题信息 -------------------------------------------
	private void ShowTitleInfo()
	{
		// Reads the selected skill's level into m_nCurrentSkillLevel and its name from the current
		// language's table, then fills the title label.
		string strName      = string.Empty;
		int    nCurrentLevel= 0;

		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:

            Debug.Log("m_nCurrentSelectedSkillGroup is :" + m_nCurrentSelectedSkillGroup);
            Debug.Log("m_CurrentFenceLevels 的长度是：" + GameRunningData.m_pInstance.m_CurrentFenceLevels.Length);
			m_nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup - 1];

			
			strName = m_SkillNamesDic[LocalizationController.m_pInstance.m_DefaultLanguage][(int)SKILL_TYPE.SKILL_FENCE, m_nCurrentSelectedSkillGroup - 1];


			break;
		case SKILL_TYPE.SKILL_LIGHTNING:
			
			m_nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup - 1];
			
			strName = m_SkillNamesDic[LocalizationController.m_pInstance.m_DefaultLanguage][(int)SKILL_TYPE.SKILL_LIGHTNING, m_nCurrentSelectedSkillGroup - 1];
			
			break;
		case SKILL_TYPE.SKILL_BUFF:
			
			m_nCurrentSkillLevel = GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup - 1];
			
			strName = m_SkillNamesDic[LocalizationController.m_pInstance.m_DefaultLanguage][(int)SKILL_TYPE.SKILL_BUFF, m_nCurrentSelectedSkillGroup - 1];
			
			break;
		default:
			break;
		}
		

		// The displayed level is at least 1, so an unlearned skill's title is built with 1 and
		// then cut before "Lv.", leaving only the name.
		nCurrentLevel = Mathf.Max(m_nCurrentSkillLevel, 1);

        // 统一修改，用于多语言。。。-----------------
		m_SkillTitleLoc.value = Localization.Get("Skill_Title");

		if (m_nCurrentSkillLevel == 0)
		{
			LabelTool.ReplaceLblStr(m_TitleLabel, new string[]{strName, nCurrentLevel.ToString()});

			// IndexOf finds the first "Lv." in the filled title, and Substring keeps everything
			// before it.
			int nLvPos = m_TitleLabel.text.IndexOf("Lv.");
			
			m_TitleLabel.text = m_TitleLabel.text.Substring(0, nLvPos);
		}
		else
		{
			LabelTool.ReplaceLblStr(m_TitleLabel, new string[]{strName, nCurrentLevel.ToString()});

            Debug.LogWarning("替换标签");
		}
	}
	
	// ------------------ 显示技能介绍信息 ---------------------------------------
	private void ShowContentInfo()
	{
		// Each type first sets the group 1 description and then overwrites it for groups 2 and 3;
		// level 0 uses a template without numbers, higher levels fill in values from Common tables
		// at the current level.
		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:

			// 所有的技能第一句话
			m_ContentLoc.value = Localization.Get("Increase /X HP");
			// The level is capped at 6 as the column index into the fence tables.
			LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{Common.FENCE_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, 6)].ToString()});
			if (m_nCurrentSelectedSkillGroup == 2)
			{
				if (m_nCurrentSkillLevel == 0)
				{
					m_ContentLoc.value = Localization.Get("Fence_Iron_Content");
				}
				else
				{
					// 钢栅栏
					m_ContentLoc.value = Localization.Get("Fence_Iron_Content_Lv");
					LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{Common.FENCE_UPGRADE_PROPERTY_ADDED[(int)FENCE_TYPE.FENCE_IRON, Mathf.Min(m_nCurrentSkillLevel, 6)].ToString(), Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[(int)FENCE_TYPE.FENCE_IRON, Mathf.Min(m_nCurrentSkillLevel, 6)].ToString()});
				}
			}
			else if (m_nCurrentSelectedSkillGroup == 3)
			{
				if (m_nCurrentSkillLevel == 0)
				{
					m_ContentLoc.value = Localization.Get("Fence_Dragon_Content");
				}
				else
				{
					// 龙鳞术
					m_ContentLoc.value = Localization.Get("Fence_Dragon_Content_Lv");
					LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{Common.FENCE_UPGRADE_PROPERTY_ADDED[(int)FENCE_TYPE.FENCE_DRAGON, Mathf.Min(m_nCurrentSkillLevel, 6)].ToString(), Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[(int)FENCE_TYPE.FENCE_DRAGON, Mathf.Min(m_nCurrentSkillLevel, 6)].ToString()});
				}
			}	
			break;
		case SKILL_TYPE.SKILL_LIGHTNING:

			// One vector per group and level; y is placed in every lightning description and z is
			// added for group 3.
			Vector3 vWinData = Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(6, m_nCurrentSkillLevel)];
			// 不同的技能描述，会显示不同的数量
			if (m_nCurrentSkillLevel == 0)
			{
				m_ContentLoc.value = Localization.Get("Click to release a lightning field to kill zombies");
			}
			else
			{
				// /X ：标志去掉一个。
				m_ContentLoc.value = Localization.Get("Click to release a lightning field to kill /X zombies");
				// The second value is the word for the current level from the current language's
				// times table.
				LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{vWinData.y.ToString(), m_SkillNumsDic[LocalizationController.m_pInstance.m_DefaultLanguage][m_nCurrentSkillLevel]});
			}
			// 闪电脉冲术
			if (m_nCurrentSelectedSkillGroup == 2)
			{
				if (m_nCurrentSkillLevel == 0)
				{
					m_ContentLoc.value = Localization.Get("Release a lightning field to stop zombies");
				}
				else
				{
					m_ContentLoc.value = Localization.Get("Release a lightning field to stop zombies for /Xs");
					LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{vWinData.y.ToString(), m_SkillNumsDic[LocalizationController.m_pInstance.m_DefaultLanguage][m_nCurrentSkillLevel]});
				}
			}
			// 雷云风暴
			else if (m_nCurrentSelectedSkillGroup == 3)
			{
				if (m_nCurrentSkillLevel == 0)
				{
					m_ContentLoc.value = Localization.Get("Auto attack zombies");
				}
				else
				{
					m_ContentLoc.value = Localization.Get("Auto attack zombies in each /Xs");
					LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{vWinData.z.ToString(), vWinData.y.ToString(), m_SkillNumsDic[LocalizationController.m_pInstance.m_DefaultLanguage][m_nCurrentSkillLevel]});
				}

			}
			break;
		case SKILL_TYPE.SKILL_BUFF:

			float fData = Common.BUFF_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel];
			// Multiplied by 100 for the /X% templates, so a table value of 0.25 is shown as 25.
			fData *= 100;


			if (m_nCurrentSkillLevel == 0)
			{
				m_ContentLoc.value = Localization.Get("Have chance to summon a bomber");
			}
			else
			{
				m_ContentLoc.value = Localization.Get("/X% chance to summon a bomber");
				LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{fData.ToString()});
			}
			// 糖果天堂
			if (m_nCurrentSelectedSkillGroup == 2)
			{
				if (m_nCurrentSkillLevel == 0)
				{
					m_ContentLoc.value = Localization.Get("Have chance to summon candy zombies");
				}
				else
				{
					m_ContentLoc.value = Localization.Get("/X% chance to summon candy zombies");
					LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{fData.ToString()});
				}
			}
			// 宝石天地
			else if (m_nCurrentSelectedSkillGroup == 3)
			{
				if (m_nCurrentSkillLevel == 0)
				{
					m_ContentLoc.value = Localization.Get("Have chance to summon gem zombies");
				}
				else
				{
					m_ContentLoc.value = Localization.Get("/X% chance to summon gem zombies");
					LabelTool.ReplaceLblStr(m_ContentLabel, new string[]{fData.ToString()});
				}
			}
			break;
		default:
			break;
		}
	}
	
	
	// -------------------------------------------------------------------------
	// 货币数量的显示
	private void ShowCurrencyInfo()
	{
		int nCandyNum = 0;
		int nGemNum   = 0;
        // Cost columns go up to 5 because the cost read at the current level buys the next one; at
        // level 6 column 5 is read, but ShowSpriteInfo hides the price at that level anyway.
        int nMaxLevel = 5;
		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:
			// The x component is shown with the candy sprite and y with the gem sprite.
			nCandyNum    = (int)Common.FENCE_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, nMaxLevel)].x;
			nGemNum      = (int)Common.FENCE_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, nMaxLevel)].y;
			break;

		case SKILL_TYPE.SKILL_LIGHTNING:
			nCandyNum    = (int)Common.LIFHTNING_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, nMaxLevel)].x;
			nGemNum      = (int)Common.LIFHTNING_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, nMaxLevel)].y;
			break;

		case SKILL_TYPE.SKILL_BUFF:
			nCandyNum    = (int)Common.BUFF_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, nMaxLevel)].x;
			nGemNum      = (int)Common.BUFF_UPGRADE_NEED_CURRENCY[m_nCurrentSelectedSkillGroup - 1, Mathf.Min(m_nCurrentSkillLevel, nMaxLevel)].y;
			break;
		default:
			break;
		}
	
		ShowSpriteInfo(nCandyNum, nGemNum);
	}
	
	// 使用Sprite来显示货币信息
	private void ShowSpriteInfo(int kCandyNum, int kGemNum)
	{
        Debug.Log("钻石数量是 : " + kGemNum);
		// The flag is reset on every call, so the price stays hidden only while group 3 at level 5
		// or any level 6 skill is selected.
		m_bIsHideCurrencyUI     = false;
		// 当增幅术已经满了之后，隐藏显示信息
		if (m_nCurrentSelectedSkillGroup == 3 && m_nCurrentSkillLevel == 5)
		{
			m_bIsHideCurrencyUI = true;
		}
        // 1.隐藏所有
        if (m_nCurrentSkillLevel == 6 || m_bIsHideCurrencyUI)
        {
            HideAllCurrencySprite();
            m_PriceLbl.SetActive(false);
            return;
        }

		// 2.显示多种货币
		if (kCandyNum > 0 && kGemNum > 0)
		{
            HideAllCurrencySprite();
            m_PriceLbl.SetActive(true);
			m_LeftCandySprite.SetActive(true);
			m_RightSprite.SetActive(true);

			m_LeftLabel.text = "X " + kCandyNum;
			m_RightLabel.text = "X " + kGemNum;
		}
		// 3.显示单个货币
		else if (kCandyNum > 0 && kGemNum == 0)
		{
            HideAllCurrencySprite();
			
            m_PriceLbl.SetActive(true);

			m_LeftCandySprite.SetActive(true);
			
			m_LeftLabel.text = "X " + kCandyNum;
		}
		else if (kCandyNum == 0 && kGemNum > 0)
		{
            HideAllCurrencySprite();

            m_PriceLbl.SetActive(true);

			m_LeftGemSprite.SetActive(true);
			
			m_LeftLabel.text = "X " + kGemNum;
		}


        
	}
	
	
	// 隐藏所有的货币显示
	private void HideAllCurrencySprite()
	{
		m_LeftCandySprite.SetActive(false);
		m_LeftGemSprite.SetActive(false);
		m_RightSprite.SetActive(false);
	}
	
	#endregion
	


	// -------> ---------------------------------------------
	#region WindowReminders共用的UI显示
	// 显示要求的等级
	public void ShowRequirement()
	{
		// Group 1 has no prerequisite, so the label shows the N/A text in white.
		if (m_nCurrentSelectedSkillGroup == 1)
		{
			m_RequirementLabel.color         = Color.white;
			
			m_RequireLblLoc.value            = Localization.Get("N/A");
			return;
		}
		
		string strSkillRename   = string.Empty;
		// The prerequisite is the group before the selected one: for group 3, nLevelIndex is 1
		// (group 2) and nBuildingLevelsReq is m_SkillRequirements[2], 4, so the label takes the ok
		// color once group 2 is level 4 or more.
		int    nLevelIndex      = m_nCurrentSelectedSkillGroup - 2;
		int    nBuildingLevelsReq = m_SkillRequirements[m_nCurrentSelectedSkillGroup - 1];
		int    nIndex           = 0;
		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:
			nIndex      = (int)SKILL_TYPE.SKILL_FENCE;
			strSkillRename = FENCE_NAMES[nLevelIndex] + " level " + nBuildingLevelsReq;
			

			if (GameRunningData.m_pInstance.m_CurrentFenceLevels[nLevelIndex] >= nBuildingLevelsReq)
			{
				m_RequirementLabel.color     = m_RequirementOkColor;
			}
			else
			{
				m_RequirementLabel.color     = m_RequirementNoOkColor;
			}
			
			break;
		case SKILL_TYPE.SKILL_LIGHTNING:
			nIndex      = (int)SKILL_TYPE.SKILL_LIGHTNING;
			strSkillRename = LIGHTNING_NAMES[nLevelIndex] + " level " + nBuildingLevelsReq;  
			
			if (GameRunningData.m_pInstance.m_CurrentLightningLevels[nLevelIndex] >= nBuildingLevelsReq)
			{
				m_RequirementLabel.color     = m_RequirementOkColor;
			}
			else
			{
				m_RequirementLabel.color     = m_RequirementNoOkColor;
			}
			
			break;

		case SKILL_TYPE.SKILL_BUFF:
			nIndex      = (int)SKILL_TYPE.SKILL_BUFF;
			strSkillRename = BUFF_NAMES[nLevelIndex] + " level " + nBuildingLevelsReq;
			
			if (GameRunningData.m_pInstance.m_CurrentBuffLevels[nLevelIndex] >= nBuildingLevelsReq)
			{
				m_RequirementLabel.color     = m_RequirementOkColor;
			}
			else
			{
				m_RequirementLabel.color     = m_RequirementNoOkColor;
			}
			
			break;
		default:
			break;
		}
		

		m_RequireLblLoc.value            = Localization.Get("Skill Ahead Level Requirement");


		LANGUAGE_TYPE type               = LocalizationController.m_pInstance.m_DefaultLanguage;

		// The name comes from the language table at the prerequisite group, and the required level
		// fills the second slot.
		LabelTool.ReplaceLblStr(m_RequirementLabel, 
		                             new string[]{m_SkillNamesDic[type][nIndex, nLevelIndex], 
				nBuildingLevelsReq.ToString()});
	}
	#endregion
	
	#region 库存所有的升级窗口的显示
	// -------------- 显示技能达到最大级窗口 -------------------------------------
	private void ShowReminder_SkillLevelMax()
	{
		windowUpgradeMax.SetActive(true);

		Debug.Log("技能已经满级了！");
	}
	// -------------- 显示技能信息 ------------------------------------------
    void RefreshSkillUpgradeInfo()
    {
        // RGB values passed to LabelTool.BrushColor for every highlighted value in this window.
        int nRed = 45;
        int nGreen = 212;
        int nBlue = 88;
        m_OkLbl.text = "确定";
        // The window previews the level the upgrade will reach, so every table read here uses
        // m_nCurrentSkillLevel + 1; OnClick_UpgradeBtn opens it only below level 6, keeping that
        // column at 6 or less.
        int nCurrentLvl = (this.m_nCurrentSkillLevel + 1);
        m_SkillInfoTitleLoc.value = Localization.Get("Upgrade_Skill_Info");
        LANGUAGE_TYPE type      = LocalizationController.m_pInstance.m_DefaultLanguage;
        LabelTool.ReplaceLblStr(m_SkillInfoTitle, new string[] { m_SkillNamesDic[type][(int)m_CurrentSelectedSkillType, m_nCurrentSelectedSkillGroup - 1], nCurrentLvl.ToString() });
        if (m_CurrentSelectedSkillType == SKILL_TYPE.SKILL_FENCE)
        {
            // 防御术
            int nHp = Common.FENCE_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 1];
            int nHurt = Common.FENCE_UPGRADE_ZOMBIE_DEFENCE[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 1];
            if (m_nCurrentSelectedSkillGroup == 1)
            {
                m_SkillInfoContentLoc.value = Localization.Get("Increase /X HP");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<string>(nHp.ToString(), nRed, nGreen, nBlue) });
            }
            else if (m_nCurrentSelectedSkillGroup == 2)
            {
                m_SkillInfoContentLoc.value = Localization.Get("Fence_Iron_Content_Lv");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<string>(nHp.ToString(), nRed, nGreen, nBlue), LabelTool.BrushColor<string>(nHurt.ToString(), nRed, nGreen, nBlue) });
            }
            else if (m_nCurrentSelectedSkillGroup == 3)
            {
                // 龙鳞术
                m_SkillInfoContentLoc.value = Localization.Get("Fence_Dragon_Content_Lv");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<string>(nHp.ToString(), nRed, nGreen, nBlue), LabelTool.BrushColor<string>(nHurt.ToString(), nRed, nGreen, nBlue) });
            }
        }
        else if (m_CurrentSelectedSkillType ==SKILL_TYPE.SKILL_LIGHTNING )
        {
            // 闪电术下
            Vector3 winVec = Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 1];
            if (m_nCurrentSelectedSkillGroup == 1)
            {
                m_SkillInfoContentLoc.value = Localization.Get("Click to release a lightning field to kill /X zombies");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<string>(winVec.y.ToString(), nRed, nGreen, nBlue), LabelTool.BrushColor<string>(m_SkillNumsDic[LocalizationController.m_pInstance.m_DefaultLanguage][m_nCurrentSkillLevel + 1], nRed, nGreen, nBlue) });
            }
            else if (m_nCurrentSelectedSkillGroup == 2)
            {
                m_SkillInfoContentLoc.value = Localization.Get("Release a lightning field to stop zombies for /Xs");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<string>(winVec.y.ToString(), nRed, nGreen, nBlue), LabelTool.BrushColor<string>(m_SkillNumsDic[LocalizationController.m_pInstance.m_DefaultLanguage][m_nCurrentSkillLevel + 1], nRed, nGreen, nBlue) });
            }
            else if (m_nCurrentSelectedSkillGroup == 3)
            {
                m_SkillInfoContentLoc.value = Localization.Get("Auto attack zombies in each /Xs");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<string>(winVec.z.ToString(), nRed, nGreen, nBlue), LabelTool.BrushColor<string>(winVec.y.ToString(), nRed, nGreen, nBlue), LabelTool.BrushColor<string>(m_SkillNumsDic[LocalizationController.m_pInstance.m_DefaultLanguage][m_nCurrentSkillLevel + 1], nRed, nGreen, nBlue) });
            }
        }
        else if (m_CurrentSelectedSkillType == SKILL_TYPE.SKILL_BUFF)
        {
            // 增幅术下
            float fData = Common.BUFF_UPGRADE_PROPERTY_ADDED[m_nCurrentSelectedSkillGroup - 1, m_nCurrentSkillLevel + 1];
            fData *= 100;
            if (m_nCurrentSelectedSkillGroup == 1)
            {

                m_SkillInfoContentLoc.value = Localization.Get("/X% chance to summon a bomber");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<float>(fData, nRed, nGreen, nBlue) });
            }
            else if (m_nCurrentSelectedSkillGroup == 2)
            {
                m_SkillInfoContentLoc.value = Localization.Get("/X% chance to summon candy zombies");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<float>(fData, nRed, nGreen, nBlue) });
            }
            else if (m_nCurrentSelectedSkillGroup == 3)
            {


                m_SkillInfoContentLoc.value = Localization.Get("/X% chance to summon gem zombies");
                LabelTool.ReplaceLblStr(m_SkillInfoContent, new string[] { LabelTool.BrushColor<float>(fData, nRed, nGreen, nBlue) });
            }
        }


        Debug.Log("<color=red>" + m_nCurrentSkillLevel + "</color>");
        // Group 3 at level 5 relabels the confirm button and prefixes the title with the price
        // from Common.SKILL_BUY_PRICES for the selected type.
        if (m_nCurrentSelectedSkillGroup == 3 && m_nCurrentSkillLevel == 5)
        {
            m_OkLbl.text = "购买";
            m_SkillInfoTitle.text = "花费"+Common.SKILL_BUY_PRICES[(int)m_CurrentSelectedSkillType] + "元"+ m_SkillInfoTitle.text;
        }
        
    }
    void ShowReminder_SkillInfo()
    {
    
        // The window is activated before its labels are filled.
        windowLevelUpgradeInfo.SetActive(true);
        RefreshSkillUpgradeInfo();


    }


	// -------------- 显示技能升级成功窗口提醒 ------------------------------------
	private void ShowReminder_UpgradeSuccess()
	{
		// 升级成功之后，会刷新技能的信息，需要延迟刷新
		RefreshSkillSuccessInfo();
		windowUpgradeSuccess.SetActive(true);
	}


    // 升级成功之后的信息
    void RefreshSkillSuccessInfo()
    {
        // Invoke calls the named method after 0.02 seconds, so the label is written after
        // ShowReminder_UpgradeSuccess has activated the window; renaming that method breaks this
        // lookup by string without a compile error.
        Invoke("Invoke_RefreshSkillSuccessInfo", 0.02f);
    }

    void Invoke_RefreshSkillSuccessInfo()
    {
        // By now RefreshAfterUpgrade has run ShowTitleInfo, so m_nCurrentSkillLevel holds the new
        // level: upgrading from 2 shows 3.
        LabelTool.ReplaceLblStr(m_SkillSuccessLbl, new string[] { m_SkillNamesDic[LocalizationController.m_pInstance.m_DefaultLanguage][(int)m_CurrentSelectedSkillType, m_nCurrentSelectedSkillGroup - 1].ToString(), m_nCurrentSkillLevel.ToString() });
    }


   
	public void OnClick_CloseUpgradeSuccessWindow()
	{
		windowUpgradeSuccess.SetActive(false);
	}
    public void OnClick_CloseLevelMaxWindow()
    {
        windowUpgradeMax.SetActive(false);
    }

	private void ShowReminder_NotSatisfyLevelRequirement()
	{
		windowLevelNoSatis.SetActive(true);
        Debug.Log("未达到技能升级的等级要求");
	}
    public void OnClick_CloseNoLevelSatisWindow()
    {
        windowLevelNoSatis.SetActive(false);
    }


	
	// ----------------------- 单击升级按钮 ----------------------------------
	public void OnClick_UpgradeBtn()
	{
        // Checks run in order: max level, prerequisite, currency, then CanUpgrade; each failure
        // returns before the info window opens.
        if (m_nCurrentSkillLevel >= 6)
        {
            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
            this.ShowReminder_SkillLevelMax();
            return;
        }

        if (!IsSelectedSkillSatisfyLevelRequirement())
        {
            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
            this.ShowReminder_NotSatisfyLevelRequirement();
            return;
        }
        Debug.Log("点击升级按钮");
        if (!SkillStore.GetInstance().IsCurrencyEnough(this.m_CurrentSelectedSkillType, m_nCurrentSelectedSkillGroup))
        {
            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
            Debug.Log("升级所需前不够");
            // Candy takes priority: a candy shortfall opens the candy recommendation, and gems are
            // offered only when no candy is needed.
            int nCandyNum   = SkillStore.GetInstance().GetRecommendCandyNum();
            int nGemNum     = SkillStore.GetInstance().GetRecommendGemNum();
            Debug.Log("所需的糖果数量 : " + nCandyNum + "所需钻石数量 : " + nGemNum);
            if (nCandyNum > 0)
            {
                if (delegate_OpenRecommendWin != null)
                {
                    delegate_OpenRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.CANDY, nCandyNum);
                }
            }
            else if (nCandyNum <= 0 && nGemNum > 0)
            {
                if (delegate_OpenRecommendWin != null)
                {
                    delegate_OpenRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.GEM, nGemNum);
                }
            }
            return;
        }
        // 是否能升级
        if (!CanUpgrade(m_CurrentSelectedSkillType, m_nCurrentSelectedSkillGroup))
        {
            Debug.Log("不能升级");
            return;
        }
        MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
        ShowReminder_SkillInfo();
	}

    //是否是需要购买的技能。
    bool IsNeedPaySkill()
    {
        // Group 3 at level 5, of any type, is the upgrade that goes through PGIAPManager before
        // Upgrade runs.
        if (m_nCurrentSelectedSkillGroup == 3 && this.m_nCurrentSkillLevel == 5)
        {
            return true;
        }
        return false;
    }
    public void OnClick_UpgradeOk()
    {
        if (IsNeedPaySkill())
        {
            // The info window is closed before the purchase starts; UpgradeSuccess is passed as
            // the success callback and CurrencyUIController's handler as the failure one, while
            // the free path calls UpgradeSuccess directly with no PayItem.
            OnClick_CloseUpgradeInfo();
            
            PGIAPManager.sharedInstance.BuyItemTrigger(
                GetUpgradeBuyItemIndex(),
                new EventResultWithPayItem(UpgradeSuccess),
                new EventResultWithPayItem(CurrencyUIController.m_pInstance.CallBack_BuyItemFailed));
        }
        else
        {
            UpgradeSuccess(null);
        }
    }
    void UpgradeSuccess(PayItem kPayItem)
    {
        Upgrade();
        MainSceneSoundController.m_pInstance.PlaySoundByName("Star3_Light");
        ShowReminder_UpgradeSuccess();
    }
    int GetUpgradeBuyItemIndex()
    {
        // Offsets the SKILL_TYPE value by 7 to form the purchase item index.
        return (int)m_CurrentSelectedSkillType + 7;
    }
    public void OnClick_CloseUpgradeInfo()
    {
        windowLevelUpgradeInfo.SetActive(false);
    }
	// ------> ---------------> -----------
	// 对应技能的升级
	private void Upgrade()
	{
		// Raising a level also equips that group: the marker moves to its button and the equipped
		// type becomes group - 1; currency is spent, the UI redrawn and the level saved after the
		// increment, so the stored level is the new one.
		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:
			GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup - 1]++;
			
			SetEquipUIPos(m_FenceEquipSprite, m_FenceUpgradeSprite[m_nCurrentSelectedSkillGroup - 1].transform.position);
			GameRunningData.m_pInstance.m_CurrentFenceType = (FENCE_TYPE)(m_nCurrentSelectedSkillGroup - 1);

			break;
		case SKILL_TYPE.SKILL_LIGHTNING:
			GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup - 1]++;
			
			SetEquipUIPos(m_LightningEquipSprite, m_LightningUpgradeBtns[m_nCurrentSelectedSkillGroup - 1].transform.position);
			GameRunningData.m_pInstance.m_CurrentLightningType = (LIGHTNING_TYPE)(m_nCurrentSelectedSkillGroup - 1);

			break;
		case SKILL_TYPE.SKILL_BUFF:

			GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup - 1]++;
			
			SetEquipUIPos(m_BuffEquipSprite, m_BuffUpgradeBtns[m_nCurrentSelectedSkillGroup - 1].transform.position);
			GameRunningData.m_pInstance.m_CurrentBuffType = (BUFF_TYPE)(m_nCurrentSelectedSkillGroup - 1);

			break;
		default:
			break;
		}


        //升级所需货币扣除
        SkillStore.GetInstance().ConsumeCurrency();
		// 刷新界面
		RefreshAfterUpgrade();


        //升级后存入profile--------v1.29
        ProfileManager.GetInstance().SaveSkillLevelInfo();

        // Closing here also covers the free path, where OnClick_UpgradeOk does not close the
        // window first.
        OnClick_CloseUpgradeInfo();
	}


    // ------------------------- 多条件检测技能升级  ---------------------------
	// 目前的技能是否能升级（技能级别、货币数）
	private bool CanUpgrade(SKILL_TYPE kCurrentSkillType, int kCurrentSkillGroup)
	{
		// Used for the red notices and the upgradable count as well as the upgrade button; it
		// checks max level, then currency, then prerequisite, with group 1 needing only the first
		// two.
		int currentSkillLevel = 0;
        switch (kCurrentSkillType)
        {
            case SKILL_TYPE.SKILL_FENCE:
                currentSkillLevel = GameRunningData.m_pInstance.m_CurrentFenceLevels[kCurrentSkillGroup - 1];
                break;
            case SKILL_TYPE.SKILL_LIGHTNING:
                currentSkillLevel = GameRunningData.m_pInstance.m_CurrentLightningLevels[kCurrentSkillGroup - 1];
                break;
            case SKILL_TYPE.SKILL_BUFF:
                currentSkillLevel = GameRunningData.m_pInstance.m_CurrentBuffLevels[kCurrentSkillGroup - 1];
                break;
            default:
                break;
        }
		if (currentSkillLevel >= 6)
		{
			return false;
		}
        // 先检查货币量是否准备
        if (!SkillStore.GetInstance().IsCurrencyEnough(kCurrentSkillType, kCurrentSkillGroup))
        {
            return false;
        }
		// Groups 2 and 3 compare the previous group's level (index group - 2) with
		// m_SkillRequirements[group - 1], so lightning group 2 passes when lightning group 1 is
		// level 4 or more; any other group number returns false.
		if (kCurrentSkillGroup == 1)
		{
			return true;
		}
	
		// 再检查等级准备
		if (kCurrentSkillGroup == 2)
		{
            switch (kCurrentSkillType)
            {
                case SKILL_TYPE.SKILL_FENCE:
                    if (GameRunningData.m_pInstance.m_CurrentFenceLevels[kCurrentSkillGroup - 2] >= m_SkillRequirements[kCurrentSkillGroup - 1])
                    {
                        return true;
                    }
                    break;
                case SKILL_TYPE.SKILL_LIGHTNING:

                    if (GameRunningData.m_pInstance.m_CurrentLightningLevels[kCurrentSkillGroup - 2] >= m_SkillRequirements[kCurrentSkillGroup - 1])
                    {
                        return true;
                    }
                    break;
                case SKILL_TYPE.SKILL_BUFF:
                    if (GameRunningData.m_pInstance.m_CurrentBuffLevels[kCurrentSkillGroup - 2] >= m_SkillRequirements[kCurrentSkillGroup - 1])
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
		}
	
        
        else if(kCurrentSkillGroup == 3){
            switch (kCurrentSkillType)
            {
                case SKILL_TYPE.SKILL_FENCE:
                    if (GameRunningData.m_pInstance.m_CurrentFenceLevels[kCurrentSkillGroup - 2] >= m_SkillRequirements[kCurrentSkillGroup - 1])
                    {
                        return true;
                    }
                    break;
                case SKILL_TYPE.SKILL_LIGHTNING:

                    if (GameRunningData.m_pInstance.m_CurrentLightningLevels[kCurrentSkillGroup - 2] >= m_SkillRequirements[kCurrentSkillGroup - 1])
                    {
                        return true;
                    }
                    break;
                case SKILL_TYPE.SKILL_BUFF:
                    if (GameRunningData.m_pInstance.m_CurrentBuffLevels[kCurrentSkillGroup - 2] >= m_SkillRequirements[kCurrentSkillGroup - 1])
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }
		return false;
	}


	// 级别是否满足技能升级的条件
	private bool IsSelectedSkillSatisfyLevelRequirement()
	{
		// Same prerequisite rule as CanUpgrade, applied to the current selection without the level
		// or currency checks.
		if (m_nCurrentSelectedSkillGroup == 1)
		{
			return true;
		}
		
		if (m_nCurrentSelectedSkillGroup == 2)
		{
			int nRequire = m_SkillRequirements[m_nCurrentSelectedSkillGroup - 1];
			switch (m_CurrentSelectedSkillType) 
			{
			case SKILL_TYPE.SKILL_FENCE:
				if (GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup - 2] >= nRequire)
				{
					return true;
				}
				break;
			case SKILL_TYPE.SKILL_LIGHTNING:
				
				if (GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup - 2] >= nRequire)
				{
					return true;
				}
				break;
			case SKILL_TYPE.SKILL_BUFF:
				
				if (GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup - 2] >= nRequire)
				{
					return true;
				}
				break;
			default:
				break;
			}

			return false;
		}
		else if (m_nCurrentSelectedSkillGroup == 3)
        {
			int nRequire = m_SkillRequirements[m_nCurrentSelectedSkillGroup - 1];
			switch (m_CurrentSelectedSkillType) 
			{
			case SKILL_TYPE.SKILL_FENCE:
                if (GameRunningData.m_pInstance.m_CurrentFenceLevels[m_nCurrentSelectedSkillGroup - 2] >= nRequire)
                {
                    return true;

                }

				break;
			case SKILL_TYPE.SKILL_LIGHTNING:
				
				if (GameRunningData.m_pInstance.m_CurrentLightningLevels[m_nCurrentSelectedSkillGroup - 2] >= nRequire)
				{
					return true;
				}
				break;
			case SKILL_TYPE.SKILL_BUFF:
				
				if (GameRunningData.m_pInstance.m_CurrentBuffLevels[m_nCurrentSelectedSkillGroup - 2] >= nRequire)
				{
					return true;
				}
				break;
			default:
				break;
			}

			return false;
		}

		return false;
	}
	#endregion

	private void SetEquipUIPos(GameObject kEquipUI, Vector3 targetPos)
	{
		// Places the marker 0.09 world units to the right of and above the button position.
		kEquipUI.transform.position = targetPos + new Vector3(0.09f, 0.09f, 0);
	}

	public int GetSkillCanUpgradeNums()
	{
		// Counts the nine type and group combinations that CanUpgrade accepts, giving 0 to 9;
		// RegisterEvent hands this method to the main menu event or the in-game delegate.
		int nCanUpgradeNum = 0;
		for (int i = 0; i < 3; ++i)
		{
			if (CanUpgrade(SKILL_TYPE.SKILL_FENCE, i + 1))
			{
				nCanUpgradeNum++;
			}
			if (CanUpgrade(SKILL_TYPE.SKILL_LIGHTNING, i + 1))
			{
				nCanUpgradeNum++;
			}
			if (CanUpgrade(SKILL_TYPE.SKILL_BUFF, i + 1))
			{
				nCanUpgradeNum++;
			}
		}
		
		return nCanUpgradeNum;
	}
	

	public void OnClick_EquipSkill()
	{
		// 选择的技能一级都没有，是不能装备的
		if (m_nCurrentSkillLevel == 0)
		{
            MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			return;
		}
		// Equipping only moves the marker, sets the equipped type and saves; levels and currency
		// are unchanged.
		switch (m_CurrentSelectedSkillType) 
		{
		case SKILL_TYPE.SKILL_FENCE:
			SetEquipUIPos(m_FenceEquipSprite, m_FenceUpgradeSprite[m_nCurrentSelectedSkillGroup - 1].transform.position);
			
			GameRunningData.m_pInstance.m_CurrentFenceType = (FENCE_TYPE)(m_nCurrentSelectedSkillGroup - 1);
			break;
		case SKILL_TYPE.SKILL_LIGHTNING:
			SetEquipUIPos(m_LightningEquipSprite, 
			              m_LightningUpgradeBtns[m_nCurrentSelectedSkillGroup - 1].transform.position);
			GameRunningData.m_pInstance.m_CurrentLightningType = (LIGHTNING_TYPE)(m_nCurrentSelectedSkillGroup - 1);
			
			break;
		case SKILL_TYPE.SKILL_BUFF:
			SetEquipUIPos(m_BuffEquipSprite, 
			              m_BuffUpgradeBtns[m_nCurrentSelectedSkillGroup - 1].transform.position);
			
			GameRunningData.m_pInstance.m_CurrentBuffType = (BUFF_TYPE)(m_nCurrentSelectedSkillGroup - 1);
			break;
		default:
			break;
		}




        //存储skill表到profile-v1.29
        ProfileManager.GetInstance().SaveSkillEquipInfo();

        MainSceneSoundController.m_pInstance.PlaySoundByName("Equip");
	}

	#region 外部调用。
    
	#region 表结构昏暗控制
	// 初始化表结构的昏暗状态
	// 更新当前表结构状态
	private void RefreshLinesState()
	{
		// All sprites go gray first, so a sprite ends up normal only if its group currently meets
		// the threshold.
		ResetLinesState();
		for (int i = 0; i < 3; ++i)
		{
			if (GameRunningData.m_pInstance.m_CurrentFenceLevels[i] >= m_LineStateLevels[i])
			{
				m_LineColumn_01[i].shader = NormalShader;
			}
			if (GameRunningData.m_pInstance.m_CurrentLightningLevels[i] >= m_LineStateLevels[i])
			{
				m_LineColumn_02[i].shader = NormalShader;
			}
			if (GameRunningData.m_pInstance.m_CurrentBuffLevels[i] >= m_LineStateLevels[i])
			{
				m_LineColumn_03[i].shader = NormalShader;
			}
		}
	}
	
	// 昏暗所有
	private void ResetLinesState()
	{
		for (int i = 0; i < 3; ++i)
		{
			m_LineColumn_01[i].shader = GrayShader;
			m_LineColumn_02[i].shader = GrayShader;
			m_LineColumn_03[i].shader = GrayShader;
		}
	}
	#endregion
	
	#endregion
	
	#region 初始化
	private void InitDynamicLblLocalization()
	{
		// In the Game scene this returns early, leaving the six UILocalize fields unassigned.
		if (Application.loadedLevelName == "Game")
		{
			return;
		}
		m_RequireLblLoc         = m_RequirementLabel.GetComponent<UILocalize>();
		m_SkillTitleLoc         = m_TitleLabel.GetComponent<UILocalize>();
		m_ContentLoc            = m_ContentLabel.GetComponent<UILocalize>();
		m_SkillSuccessLoc       = m_SkillSuccessLbl.GetComponent<UILocalize>();
		m_SkillInfoTitleLoc    = m_SkillInfoTitle.GetComponent<UILocalize>();
		m_SkillInfoContentLoc  = m_SkillInfoContent.GetComponent<UILocalize>();
	}
	
	private void InitSkillLanguage()
	{
		// Only English and Chinese are registered; the name and times lookups use
		// LocalizationController's default language as the key.
		m_SkillNamesDic = new Dictionary<LANGUAGE_TYPE, string[,]>();
		// 已知的语言
		m_SkillNamesDic.Add(LANGUAGE_TYPE.ENGLISH, SKILL_NAMES);
		m_SkillNamesDic.Add(LANGUAGE_TYPE.CHINESE, SKILL_NAMES_CN);
	}
	
	private void InitSkillNums()
	{
		m_SkillNumsDic      = new Dictionary<LANGUAGE_TYPE, string[]>();
		m_SkillNumsDic.Add(LANGUAGE_TYPE.ENGLISH, TIMES_NAMES);
		m_SkillNumsDic.Add(LANGUAGE_TYPE.CHINESE, TIMES_NAMES_CN);
	}
	
	private void InitLocal()
	{
		InitDynamicLblLocalization();
		InitSkillLanguage();
		InitSkillNums();
	}
	#endregion
	
	#region Unity相关
	void Start()
	{
		// InitLocal builds the dictionaries and localization fields the Show methods read, so
		// MSG_InitFirst and OnClick_SkillBtn must not run before Start.
		RegisterEvent();
		InitLocal();

	}
	#endregion

    #region 事件模式
    private void RegisterEvent()
    {
        if (Application.loadedLevelName.Equals("Main"))
        {
            // The Main scene adds this method to an event with +=, while the Game scene assigns
            // the delegate directly, replacing any earlier handler; other scenes register nothing.
            MainGameUIController.event_SkillNotice += GetSkillCanUpgradeNums;
        }
        // 游戏中的技能商店
        else if (Application.loadedLevelName.Equals("Game"))
        {
            GameUIController.delegate_canUpgrade = GetSkillCanUpgradeNums;
        }
    }
    #endregion
}
