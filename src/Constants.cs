/// <summary>
/// Game-wide state shared by the scripts. Static, so it outlives scene loads; GameManager resets the
/// run values at each level start.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Sets the size of LevelSelection's LevelsArray and the per-mode loop over level prefabs in
    /// Layouts, so level paths run from Level00 to Level019.
    /// </summary>
    public const int totalLevelsInGame = 20;

    /// <summary>
    /// The leaderboard and achievement ids are compile-time copies of the GPGSIds constants.
    /// </summary>
    public const string LeaderBoard_Key = GPGSIds.leaderboard_high_score;
    public const string Achievment_Ashley_Unlocked = GPGSIds.achievement_ashley_unlocked;
    public const string Achievment_Knight_Unlocked = GPGSIds.achievement_knight_unlocked;
    public const string Achievment_Kong_Chino_Unlocked = GPGSIds.achievement_kong_chino_unlocked;
    public const string Achievment_Li_Kong_Unlocked = GPGSIds.achievement_li_kong_unlocked;
    public const string Achievment_Super_Mode_Unlocked = GPGSIds.achievement_super_mode_unlocked;
    public const string Achievment_Jungle_Mode_Unlocked = GPGSIds.achievement_jungle_mode_unlocked;
    public const string Achievment_Adventure_Mode_Master = GPGSIds.achievement_adventure_mode_master;
    public const string Achievment_Super_Mode_King = GPGSIds.achievement_super_mode_king;
    public const string Achievment_Jungle_Mode_Master = GPGSIds.achievement_jungle_mode_master;

    /// <summary>
    /// No field below has an initializer, so each starts at 0, false or null until code assigns it.
    /// The arrays healthStatus, timePerLevel and starsPerLevel stay null until something creates
    /// them.
    /// </summary>
    public static int scenetoload;
    public static int CurrentLevel;
    public static int CurrentMode;
    public static int CurrentCharacter;
    public static bool modeSpecificCharacterSelection;
    public static bool ModeSelectedCharacters;
    public static string modeSelectedCharacterName;
    public static int rateUsManagerShowingLevel;

    public static int Score;
    public static int TotalLives;
    public static int totalHealth;
    public static int[] healthStatus;
    public static int totalParkings;
    public static int gameOverReason;
    public static float LevelPlayTime;
    public static int[] timePerLevel;
    public static int[] starsPerLevel;

    public static bool triggeranim;
    public static bool isParkingComplete;
    public static bool isGameOver;
    public static bool isGamePause;
    public static bool isCameraAnimation;
    public static bool isdiving;
    public static bool issliding;
    public static bool mycol;
    public static bool once;
    public static bool diveCollider;

    public static float steeringInput;
    public static float reverseInput;
    public static float brakeInput;
    public static int gearInput;
    public static float accelInput;
}
