/*
 * The player's saved profile: every value the game writes back into GameRunningData is stored in
 * PlayerPrefs under m_sSaveFile + a key name, and Init loads it all, with a new player's defaults.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each value lives under its own PlayerPrefs key, m_sSaveFile plus a name, and an int array is
/// spread over one key per element. Growing an array therefore gives its new elements their
/// defaults, and shrinking it leaves the old keys unread. The class holds no state of its own:
/// values come from and go back to GameRunningData.m_pInstance.
/// </summary>
public class ProfileManager
{
    /// <summary>
    /// Changing the prefix hides every earlier save, since Init then finds no keys and loads a new
    /// player's defaults.
    /// </summary>
    public static string m_sSaveFile = "ZombieProfile_";   // prefix of every saved key

    private static ProfileManager m_pInstance = null;

    public static ProfileManager GetInstance()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new ProfileManager();
        }
        return m_pInstance;
    }

    // Loads the whole profile into GameRunningData; with nothing saved, a new player's values.
    public void Init()
    {
        // Arrays are filled in place, so GameRunningData must already hold them at their final
        // lengths; each length decides how many keys are read.
        GameRunningData d = GameRunningData.m_pInstance;

        d.m_nCandyNums = GetInt("CandyNums", 0);
        d.m_nGemNums = GetInt("GemNums", 0);
        LoadInts("ItemNums", d.m_ItemNums);

        LoadInts("LevelRates", d.m_LevelRates);
        LoadInts("LevelGrades", d.m_LevelGrades);
        for (int i = 0; i < d.m_bIsPresentGiven.Length; i++)
        {
            // Unlike the arrays read through LoadInts, the key number is one more than the index:
            // element 2 reads ZombieProfile_IsPresentGiven3. No method here writes these keys.
            d.m_bIsPresentGiven[i] = GetBool("IsPresentGiven" + (i + 1), false);   // keyed by level id, as GameUIController saves it
        }

        // Only element 0 defaults to 1; the other fence levels default to 0.
        LoadInts("FenceLevels", d.m_CurrentFenceLevels, 1);     // the pumpkin fence starts at level 1
        LoadInts("LightningLevels", d.m_CurrentLightningLevels);
        LoadInts("BuffLevels", d.m_CurrentBuffLevels);
        // A cast from int to an enum does not check the value, so any saved number becomes an enum
        // value as it stands.
        d.m_CurrentFenceType = (FENCE_TYPE)GetInt("FenceType", (int)FENCE_TYPE.FENCE_PUMPKIN);
        d.m_CurrentLightningType = (LIGHTNING_TYPE)GetInt("LightningType", (int)LIGHTNING_TYPE.LIGHTNING_NONE);
        d.m_CurrentBuffType = (BUFF_TYPE)GetInt("BuffType", (int)BUFF_TYPE.BUFF_NONE);

        d.m_IsAllLevelUnLocked = GetBool("AllLevelUnLocked", false);
        d.m_IsSurvivalModeUnLocked = GetBool("SurvivalModeUnLocked", false);

        d.m_bIsGiftBought = GetBool("GiftBought", false);
        d.m_bIs001GiftBought = GetBool("001GiftBought", false);
        d.m_bIsFreeGiftGotAtLevel_01 = GetBool("FreeGiftGotAtLevel_01", false);
        d.m_bIsFreeGiftGotAtLevel_03 = GetBool("FreeGiftGotAtLevel_03", false);
        d.m_bIsFreeGiftGotAtLevel_05 = GetBool("FreeGiftGotAtLevel_05", false);

        d.m_nCurrentDay = GetInt("CurrentDay", 1);
        d.m_sLastLoginDay = PlayerPrefs.GetString(m_sSaveFile + "LastLoginDay", "");
        d.m_bIsGot = GetBool("IsGot", false);

        d.m_nSurviveMaxScore = GetInt("SurviveMaxScore", 0);
        d.m_nSurviveMaxCombo = GetInt("SurviveMaxCombo", 0);
        d.m_nSurviveMaxWave = GetInt("SurviveMaxWave", 0);

        LoadInts("AchProgress", d.m_AchievementProgress_Category);
        for (int i = 0; i < d.m_AchievementIsGot.Length; i++)
        {
            d.m_AchievementIsGot[i] = GetBool("AchIsGot" + i, false);
        }
        // The list is saved as comma-joined numbers, such as "3,7". An unsaved key gives "", whose
        // Split yields one empty piece that the check skips, so a new player gets an empty list.
        d.m_NoTap_PassedLevel = new List<int>();
        foreach (string s in PlayerPrefs.GetString(m_sSaveFile + "NoTapPassedLevel", "").Split(','))
        {
            if (s != "")
            {
                d.m_NoTap_PassedLevel.Add(int.Parse(s));
            }
        }

        d.m_bMusicOn = GetBool("MusicOn", true);
        d.m_bSoundOn = GetBool("SoundOn", true);
        d.m_bCanChangeVolume = GetBool("CanChangeVolume", true);

        // Flags the game saves itself through SetBoolProfile
        d.m_bBombItemFirstUsed = GetBool("BombItemFirstUsed", false);
        d.m_bSlowAndDoubleHPFirstUsed = GetBool("SlowAndDoubleHPFirstUsed", false);
        d.m_bLightningFirstUsed = GetBool("LightningFirstUsed", false);
        d.m_bIsStoryLevelAllPassed = GetBool("StoryLevelAllPassed", false);
        d.m_bSurvivalWinFirstShown = GetBool("SurvivalWinFirstShown", false);
    }

    // kKey already holds the m_sSaveFile prefix
    public void SetBoolProfile(string kKey, bool kValue)
    {
        // Written as 1 or 0, the encoding GetBool reads, so a key built as m_sSaveFile + name is
        // loaded by Init under that name, as VolumeController does for CanChangeVolume.
        PlayerPrefs.SetInt(kKey, kValue ? 1 : 0);
        // Writes at once, so the flag survives even if the game is killed before Unity's own save
        // on quit.
        PlayerPrefs.Save();
    }

    // Currency and items (shop)
    public void SaveItemInfo()
    {
        // SaveCurrencyAndItems only sets keys; each public save method ends with PlayerPrefs.Save,
        // directly or through SaveSkillEquipInfo, to write them.
        SaveCurrencyAndItems();
        PlayerPrefs.Save();
    }

    // Login day and its reward
    public void SaveEveryDayLoginInfo()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        SetInt("CurrentDay", d.m_nCurrentDay);
        PlayerPrefs.SetString(m_sSaveFile + "LastLoginDay", d.m_sLastLoginDay);
        SetBool("IsGot", d.m_bIsGot);
        SaveCurrencyAndItems();
        PlayerPrefs.Save();
    }

    public void SaveUnlockProfile()
    {
        SetBool("AllLevelUnLocked", GameRunningData.m_pInstance.m_IsAllLevelUnLocked);
        SetBool("SurvivalModeUnLocked", GameRunningData.m_pInstance.m_IsSurvivalModeUnLocked);
        PlayerPrefs.Save();
    }

    // Gift flags and what the gift gave
    public void SaveGiftProfile()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        SetBool("GiftBought", d.m_bIsGiftBought);
        SetBool("001GiftBought", d.m_bIs001GiftBought);
        SetBool("FreeGiftGotAtLevel_01", d.m_bIsFreeGiftGotAtLevel_01);
        SetBool("FreeGiftGotAtLevel_03", d.m_bIsFreeGiftGotAtLevel_03);
        SetBool("FreeGiftGotAtLevel_05", d.m_bIsFreeGiftGotAtLevel_05);
        SaveCurrencyAndItems();
        PlayerPrefs.Save();
    }

    // An upgrade raises a level, equips that skill and spends currency
    public void SaveSkillLevelInfo()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        SaveInts("FenceLevels", d.m_CurrentFenceLevels);
        SaveInts("LightningLevels", d.m_CurrentLightningLevels);
        SaveInts("BuffLevels", d.m_CurrentBuffLevels);
        SaveCurrencyAndItems();
        // Must stay last: this method has no PlayerPrefs.Save of its own and relies on the one in
        // SaveSkillEquipInfo.
        SaveSkillEquipInfo();
    }

    public void SaveSkillEquipInfo()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        SetInt("FenceType", (int)d.m_CurrentFenceType);
        SetInt("LightningType", (int)d.m_CurrentLightningType);
        SetInt("BuffType", (int)d.m_CurrentBuffType);
        PlayerPrefs.Save();
    }

    // One level's star rating and best score (kLevel starts at 1)
    public void SaveLevelInfo(int kLevel)
    {
        // kLevel is 1-based, while the keys and arrays are 0-based: level 3 writes LevelRates2 and
        // LevelGrades2, the keys LoadInts reads for element 2. A kLevel of 0, or one past the
        // array's end, throws before any key is set.
        SetInt("LevelRates" + (kLevel - 1), GameRunningData.m_pInstance.m_LevelRates[kLevel - 1]);
        SetInt("LevelGrades" + (kLevel - 1), GameRunningData.m_pInstance.m_LevelGrades[kLevel - 1]);
        PlayerPrefs.Save();
    }

    // Achievement progress and the got marks (AchievementManager)
    public void SaveAchievementInfo()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        SaveInts("AchProgress", d.m_AchievementProgress_Category);
        for (int i = 0; i < d.m_AchievementIsGot.Length; i++)
        {
            SetBool("AchIsGot" + i, d.m_AchievementIsGot[i]);
        }
        // string.Join writes the list as "3,7", or an empty list as "", which is the form Init
        // splits on commas.
        PlayerPrefs.SetString(m_sSaveFile + "NoTapPassedLevel", string.Join(",", d.m_NoTap_PassedLevel));
        PlayerPrefs.Save();
    }

    // The whole profile
    public void SaveProfileFile()
    {
        GameRunningData d = GameRunningData.m_pInstance;
        // Writes every value Init reads except the IsPresentGiven keys and the five flags saved
        // through SetBoolProfile. Currency and items are set three times, and PlayerPrefs.Save
        // runs once per sub-save.
        SaveInts("LevelRates", d.m_LevelRates);
        SaveInts("LevelGrades", d.m_LevelGrades);
        SetInt("SurviveMaxScore", d.m_nSurviveMaxScore);
        SetInt("SurviveMaxCombo", d.m_nSurviveMaxCombo);
        SetInt("SurviveMaxWave", d.m_nSurviveMaxWave);
        SetBool("MusicOn", d.m_bMusicOn);
        SetBool("SoundOn", d.m_bSoundOn);
        SetBool("CanChangeVolume", d.m_bCanChangeVolume);
        SaveUnlockProfile();
        SaveGiftProfile();
        SaveEveryDayLoginInfo();
        SaveSkillLevelInfo();
        SaveAchievementInfo();
    }

    void SaveCurrencyAndItems()
    {
        SetInt("CandyNums", GameRunningData.m_pInstance.m_nCandyNums);
        SetInt("GemNums", GameRunningData.m_pInstance.m_nGemNums);
        SaveInts("ItemNums", GameRunningData.m_pInstance.m_ItemNums);
    }

    int GetInt(string kName, int kDefault) { return PlayerPrefs.GetInt(m_sSaveFile + kName, kDefault); }
    void SetInt(string kName, int kValue) { PlayerPrefs.SetInt(m_sSaveFile + kName, kValue); }
    /// <summary>
    /// Booleans are stored as ints, true as 1 and false as 0; any non-zero saved number reads as
    /// true.
    /// </summary>
    bool GetBool(string kName, bool kDefault) { return GetInt(kName, kDefault ? 1 : 0) != 0; }
    void SetBool(string kName, bool kValue) { SetInt(kName, kValue ? 1 : 0); }

    // Array element i is kept under kName + i; kDefaults give the first elements' defaults, the rest 0
    void LoadInts(string kName, int[] kArray, params int[] kDefaults)
    {
        for (int i = 0; i < kArray.Length; i++)
        {
            // For example, LoadInts("FenceLevels", an array of 3, 1) reads FenceLevels0 with
            // default 1, then FenceLevels1 and FenceLevels2 with default 0, all behind the prefix.
            kArray[i] = GetInt(kName + i, i < kDefaults.Length ? kDefaults[i] : 0);
        }
    }

    void SaveInts(string kName, int[] kArray)
    {
        for (int i = 0; i < kArray.Length; i++)
        {
            // Only indexes below the current length are written; keys left by a longer earlier
            // array stay in PlayerPrefs.
            SetInt(kName + i, kArray[i]);
        }
    }
}
