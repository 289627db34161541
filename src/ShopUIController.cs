/*
 * Fills the item shop labels from GameRunningData and Common.ITEM_PRICES, buys one item at a time
 * through ItemStore, and counts how many items the player can afford for the shop badge. Start
 * hands that counter to MainGameUIController, and also to GameUIController when the Game scene is
 * loaded.
 */
using UnityEngine;

public class ShopUIController : MonoBehaviour {

	public UILabel[] m_ItemNums;
	public UILabel[] m_ItemCandyPrices;
	public UILabel[] m_ItemGemPrices;
	public UILabel[] m_Currency;

	public delegate void Delegate_ShowRecommendWin(CurrencyUIController.BUY_ITEM_TYPE kNeedType, int kNeedNum);
	public static Delegate_ShowRecommendWin delegate_ShowRecommendWin;

	string m_CurrenyPreX = "x ";
	
	void RegisterEvent () {
		// Plain assignment, so the latest ShopUIController to start replaces any earlier counter.
		MainGameUIController.delegate_GetShopBtnNoticeCount = GetCanBuyItemTypeCount;
		if(Application.loadedLevelName.Equals("Game")){
			GameUIController.delegate_GetShopRedNoticCount = GetCanBuyItemTypeCount;
		}
	}
	void Start(){
		RegisterEvent();
	}

	public void MSG_InitItemUIInfo(){
		for(int i=0;i<m_ItemNums.Length;i++){
			m_ItemNums[i].text = GameRunningData.m_pInstance.m_ItemNums[i].ToString();
			// The label arrays are parallel by index. Each ITEM_PRICES entry holds the candy price
			// in x and the gem price in y.
			m_ItemCandyPrices[i].text = m_CurrenyPreX+Common.ITEM_PRICES[i].x.ToString();
			m_ItemGemPrices[i].text = m_CurrenyPreX+Common.ITEM_PRICES[i].y.ToString();
		}
		
		m_Currency[0].text = m_CurrenyPreX+GameRunningData.m_pInstance.m_nCandyNums.ToString();
		m_Currency[1].text = m_CurrenyPreX+GameRunningData.m_pInstance.m_nGemNums.ToString();
	}

	void RefreshShopUIInfo(){
		MSG_InitItemUIInfo();
	}

	public void OnClick_BuyItem(ITEM_TYPE kItemType){
		if(!ItemStore.GetInstance().IsCurrenyEnough(kItemType)){
			//弹出获得货币窗口
			int kNeedCandyNums = ItemStore.GetInstance().GetRecommendCandyNum(kItemType);
			int kNeedGemNums = ItemStore.GetInstance().GetRecommendGemNum(kItemType);
			Debug.Log("所需的糖果数量 : "+kNeedCandyNums + "所需钻石数量 : " +kNeedGemNums);
			// A candy shortfall is offered first, and gems are offered only when no candy is
			// needed. Either way, nothing is bought.
			if(kNeedCandyNums > 0){
				if(delegate_ShowRecommendWin != null){
					delegate_ShowRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.CANDY,kNeedCandyNums);
				}
			}
			else if(kNeedCandyNums <= 0 && kNeedGemNums > 0){
				if(delegate_ShowRecommendWin != null){
					delegate_ShowRecommendWin(CurrencyUIController.BUY_ITEM_TYPE.GEM,kNeedGemNums);
				}
			}
			MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Fail");
			Debug.Log("少侠出门左转不送~");
			return;
		}

		// The item is added and charged before saving, so the saved profile holds the new totals.
		ItemStore.GetInstance().AddItemNum(kItemType,1);		
		ItemStore.GetInstance().ConsumeCurrency(kItemType);
		RefreshShopUIInfo();
		ProfileManager.GetInstance().SaveItemInfo();

		MainSceneSoundController.m_pInstance.PlaySoundByName("Button_Click");
	}

	public int GetCanBuyItemTypeCount(){
		int kTotalCount = 0;
		int kCandyNums = GameRunningData.m_pInstance.m_nCandyNums;
		int kGemNums = GameRunningData.m_pInstance.m_nGemNums;
		for(int i=0;i<Common.ITEM_COUNT;i++){			
			int iCandyPrice = (int)Common.ITEM_PRICES[i].x;
			int iGemPrice = (int)Common.ITEM_PRICES[i].y;
			// An item counts only if both of its prices are covered. Example: 50 candy and 2 gems
			// afford (40,0) but not (40,5).
			if(kCandyNums >= iCandyPrice && kGemNums >= iGemPrice){
				kTotalCount++;
			}
		}		
		return kTotalCount;
	}
}
