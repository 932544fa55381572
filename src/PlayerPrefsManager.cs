/*
 * Reads and writes the saved game through PlayerPrefs, one key per value. Each getter returns its
 * default when the key is unset. A new player therefore has level 0, mode 0, no credit, no
 * unlocked levels and no stars, with music, sfx, the startup reward and FacebookShareDone all
 * reading true. Bools are stored as 1 and 0. Level stars and character stats build their keys from
 * the current level or character.
 */
using UnityEngine;

/// <summary>
/// The saved game, over PlayerPrefs. "CurrentLevel" and "RateUsStatus" are also read directly by
/// GameManager, so they keep those keys.
/// </summary>
public static class PlayerPrefsManager
{
    public static int CurrentLevel
    {
        get { return PlayerPrefs.GetInt("CurrentLevel", 0); }
        set { PlayerPrefs.SetInt("CurrentLevel", value); }
    }

    public static int CurrentMode
    {
        get { return PlayerPrefs.GetInt("CurrentMode", 0); }
        set { PlayerPrefs.SetInt("CurrentMode", value); }
    }

    public static int GameProgress
    {
        get { return PlayerPrefs.GetInt("GameProgress", 0); }
        set { PlayerPrefs.SetInt("GameProgress", value); }
    }

    public static int AvailableCredit
    {
        get { return PlayerPrefs.GetInt("AvailableCredit", 0); }
    }

    public static void AddCredit(int amount)
    {
        // Reads, then writes back the sum: with 5 saved, AddCredit(3) stores 8.
        PlayerPrefs.SetInt("AvailableCredit", AvailableCredit + amount);
    }

    // A new player has the startup reward waiting.
    public static bool StartupRewardStatus
    {
        get { return PlayerPrefs.GetInt("StartupRewardStatus", 1) == 1; }
    }

    // True until the one-time share bonus has been paid.
    public static bool FacebookShareDone
    {
        get { return PlayerPrefs.GetInt("FacebookShareDone", 1) == 1; }
        set { PlayerPrefs.SetInt("FacebookShareDone", value ? 1 : 0); }
    }

    public static bool GetMusicStatus()
    {
        return PlayerPrefs.GetInt("MusicStatus", 1) == 1;
    }

    public static void SetMusicStatus(bool status)
    {
        PlayerPrefs.SetInt("MusicStatus", status ? 1 : 0);
    }

    public static bool GetSfxStatus()
    {
        return PlayerPrefs.GetInt("SfxStatus", 1) == 1;
    }

    public static void SetSfxStatus(bool status)
    {
        PlayerPrefs.SetInt("SfxStatus", status ? 1 : 0);
    }

    public static void SetRateUsStatus(bool status)
    {
        PlayerPrefs.SetInt("RateUsStatus", status ? 1 : 0);
    }

    public static int GetUnlockLevels()
    {
        return PlayerPrefs.GetInt("UnlockLevels", 0);
    }

    public static void incrementUnlockLevel()
    {
        // Adds one to the saved count, so the first call stores 1.
        PlayerPrefs.SetInt("UnlockLevels", GetUnlockLevels() + 1);
    }

    public static void SetLevelStars(int stars)
    {
        // The key comes from the saved CurrentLevel, not a parameter: with CurrentLevel 4 this
        // writes "LevelStars4", which GetLevelStars(4) reads back.
        PlayerPrefs.SetInt("LevelStars" + CurrentLevel, stars);
    }

    public static int GetLevelStars(int level)
    {
        return PlayerPrefs.GetInt("LevelStars" + level, 0);
    }

    public static float GetCurrentCharacterStatsBarValue(string stat)
    {
        // The key joins the current character and the stat: character 2 with stat "Speed" reads
        // "Character2Speed", or 0 when that key is unset.
        return PlayerPrefs.GetFloat("Character" + Constants.CurrentCharacter + stat, 0f);
    }
}
