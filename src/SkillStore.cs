/*
 * Checks and spends the currency needed to upgrade a skill. IsCurrencyEnough looks up the candy
 * and gem cost for the skill type and 1-based group at its current level, stores that cost, and
 * compares it with the player's holdings in GameRunningData. ConsumeCurrency and the recommend
 * getters then use the stored cost, so they reflect the most recent check. The single instance is
 * created by a static field initialiser.
 */
using System.Linq;
using UnityEngine;

public class SkillStore
{
    int m_nNeedCandy;            
    int m_nNeedGem;
    
    /// <summary>
    /// The constructor is private, so the static field holds the only instance.
    /// </summary>
    SkillStore()
    {
    }
    #region -------------------singleton---------------------

    static SkillStore m_pInstance = new SkillStore();

    public static SkillStore GetInstance()
    {
        return m_pInstance;
    }
    #endregion

    public bool IsCurrencyEnough(SKILL_TYPE kSkillType, int kSkillGroup)       // 是否有足够的货币可以升级
    {
        int level = 0, candy = 0, gem = 0;

        switch (kSkillType)
        {
            case SKILL_TYPE.SKILL_FENCE:
                level = GameRunningData.m_pInstance.m_CurrentFenceLevels[kSkillGroup - 1];  // m_CurrentFenceLevels用从0开始数组编号，而kFenceType是从1开始编号
                // Cost tables are indexed [group - 1, level], with levels above 5 clamped to
                // column 5, so a skill past level 5 keeps the level-5 cost; .x is candy and .y is
                // gem.
                candy = (int)Common.FENCE_UPGRADE_NEED_CURRENCY[kSkillGroup - 1, Mathf.Min(5, level)].x;
                gem   = (int)Common.FENCE_UPGRADE_NEED_CURRENCY[kSkillGroup - 1, Mathf.Min(5, level)].y;
                break;

            case SKILL_TYPE.SKILL_LIGHTNING:
                level = GameRunningData.m_pInstance.m_CurrentLightningLevels[kSkillGroup - 1];
                candy = (int)Common.LIFHTNING_UPGRADE_NEED_CURRENCY[kSkillGroup - 1, Mathf.Min(5, level)].x;
                gem = (int)Common.LIFHTNING_UPGRADE_NEED_CURRENCY[kSkillGroup - 1, Mathf.Min(5, level)].y;
                break;

            case SKILL_TYPE.SKILL_BUFF:
                level = GameRunningData.m_pInstance.m_CurrentBuffLevels[kSkillGroup - 1];
                candy = (int)Common.BUFF_UPGRADE_NEED_CURRENCY[kSkillGroup - 1, Mathf.Min(5, level)].x;
                gem = (int)Common.BUFF_UPGRADE_NEED_CURRENCY[kSkillGroup - 1, Mathf.Min(5, level)].y;
                break;

            // An unknown skill type costs nothing, so the check passes.
            default:
                break;
        }

       // The cost is stored whether or not the player can pay, so the recommend getters also work
       // after a failed check.
       SetCurrency(candy, gem);

        if (GameRunningData.m_pInstance.m_nCandyNums >= candy && GameRunningData.m_pInstance.m_nGemNums >= gem)
        {
            SetCurrency(candy, gem);
            return true;
        }
        return false;
    }

    void SetCurrency(int kCandyNum, int kGemNum)
    {
        m_nNeedCandy    = kCandyNum;
        m_nNeedGem      = kGemNum;
    }

    public int GetRecommendCandyNum()
    {
        // Candy shortfall for the last checked cost. It is negative when the player holds more
        // than needed: a cost of 300 with 500 held gives -200.
        return m_nNeedCandy - GameRunningData.m_pInstance.m_nCandyNums;

    }

    public int GetRecommendGemNum()
    {
        return m_nNeedGem - GameRunningData.m_pInstance.m_nGemNums;
    }

    public void ConsumeCurrency()          // 消费货币， 调用这个之前，一定要调一下IsCurrencyEnough，来保证这个函数能够正常执行
    {
        // The amounts are passed negated to subtract them. The stored cost must come from an
        // IsCurrencyEnough call for this same upgrade.
        MainSceneCurrencyShop.GetInstance().GetCandy(-m_nNeedCandy);
        MainSceneCurrencyShop.GetInstance().GetGem(-m_nNeedGem);
        Debug.Log("升级技能消耗货币");
    }
}
