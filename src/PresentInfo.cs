/*
 * A story level's first-win present (GameRunningData.PRESENT_INFOS): gems, candy and the three
 * items. GetPresent gives them to the player and saves; GetPresentList lists the amounts in the
 * order of GameUIController's PRESENT_SPRITE_NAMES (gem, candy, bomb, slow, double HP).
 */
public class PresentInfo
{
    public PRESENT_TYPE m_PType = PRESENT_TYPE.NONE;
    public int m_GemNum;
    public int m_CandyNum;
    public int m_BombItem;
    public int m_SlowDownItem;
    public int m_DoubleHPItem;

    public void SetPresentInfo(int kGemNum, int kCandyNum, int kBombItem, int kSlowDownItem, int kDoubleHPItem)
    {
        m_GemNum = kGemNum;
        m_CandyNum = kCandyNum;
        m_BombItem = kBombItem;
        m_SlowDownItem = kSlowDownItem;
        m_DoubleHPItem = kDoubleHPItem;
    }

    public int[] GetPresentList()
    {
        return new int[] { m_GemNum, m_CandyNum, m_BombItem, m_SlowDownItem, m_DoubleHPItem };
    }

    public void GetPresent()
    {
        GameRunningData kData = GameRunningData.m_pInstance;
        kData.m_nGemNums += m_GemNum;
        kData.m_nCandyNums += m_CandyNum;
        kData.m_ItemNums[(int)ITEM_TYPE.ITEM_BOMB] += m_BombItem;
        kData.m_ItemNums[(int)ITEM_TYPE.ITEM_SLOW] += m_SlowDownItem;
        kData.m_ItemNums[(int)ITEM_TYPE.ITEM_ALCHEMY] += m_DoubleHPItem;
        ProfileManager.GetInstance().SaveItemInfo();
    }
}
