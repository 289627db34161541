/*
 * Checks that the upgrade window's skill labels appear in the booted language with the configured
 * numbers filled in. Each OpenUpgrade call resets the engine host and boots again, so the Chinese
 * and English passes start from separate game states. Show then selects a skill and reads back its
 * title and content labels. The expected strings are built from the same constant tables the game
 * reads, so they stay correct if those values change.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
    // Selects a skill in the open upgrade window; its title and content labels.
    static string[] Show(SKILL_TYPE type, int group)
    {
        UpgradeUIController upgrade = Get<UpgradeUIController>();
        upgrade.OnClick_SkillBtn(type, group);
        return new[] { upgrade.m_TitleLabel.text, upgrade.m_ContentLabel.text };
    }

    // The game started in the language given, as the example's --lang does; the upgrade window open.
    void OpenUpgrade(LANGUAGE_TYPE language)
    {
        EngineHost.Reset();
        Boot(language: language);
        Get<MainGameUIController>().OnClick_UpgradeBtn();
        // Set after the window opens but before any skill is selected. The Thunder Storm check at
        // group 3 then expects Lv.2 and the table entry at [2, 2].
        Data.m_CurrentLightningLevels[2] = 2;
    }

    [Fact]
    public void UpgradeWindowShowsTheLoadedLanguageWithItsNumbersFilledIn()
    {
        int hp = Common.FENCE_UPGRADE_PROPERTY_ADDED[0, 1];
        Vector3 storm = Common.LIGHTNING_UPGRADE_PROPERTY_ADDED[2, 2];

        OpenUpgrade(LANGUAGE_TYPE.CHINESE);
        Assert.Equal(new[] { "南瓜栅栏 Lv.1", "栅栏生命值增加" + hp }, Show(SKILL_TYPE.SKILL_FENCE, 1));
        Assert.Equal(new[] { "闪电术 ", "点击释放闪电场消灭僵尸" }, Show(SKILL_TYPE.SKILL_LIGHTNING, 1));
        Assert.Equal(new[] { "雷云风暴 Lv.2", "雷云风暴每" + storm.z + "秒攻击一只僵尸，共攻击" + storm.y + "次，每关可用一次" }, Show(SKILL_TYPE.SKILL_LIGHTNING, 3));

        OpenUpgrade(LANGUAGE_TYPE.ENGLISH);
        Assert.Equal(new[] { "PumpKin Fence Lv.1", "Increase the fence's HP by " + hp }, Show(SKILL_TYPE.SKILL_FENCE, 1));
        Assert.Equal(new[] { "Lightning ", "Tap to release a lightning field that kills zombies" }, Show(SKILL_TYPE.SKILL_LIGHTNING, 1));
        Assert.Equal(new[] { "Thunder Storm Lv.2", "A thunder storm strikes a zombie every " + storm.z + "s, " + storm.y + " strikes in all. Uses per level: Once" }, Show(SKILL_TYPE.SKILL_LIGHTNING, 3));
    }
}
