// Adds candy and gems to the player's purse (a negative number spends) and saves them.
public class MainSceneCurrencyShop
{
    MainSceneCurrencyShop()
    {
    }

    static MainSceneCurrencyShop m_pInstance = new MainSceneCurrencyShop();

    public static MainSceneCurrencyShop GetInstance()
    {
        return m_pInstance;
    }

    public void GetCandy(int kCandyNum)
    {
        GameRunningData.m_pInstance.m_nCandyNums += kCandyNum;
        ProfileManager.GetInstance().SaveItemInfo();
    }

    public void GetGem(int kGemNum)
    {
        GameRunningData.m_pInstance.m_nGemNums += kGemNum;
        ProfileManager.GetInstance().SaveItemInfo();
    }
}
