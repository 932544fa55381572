/*
 * Tests for the start scene, the main menu, level selection, loading and the ad, Play Games and
 * Facebook managers, each run from a fresh `Play.Start`. Each test drives the game through
 * `Play.Do` commands such as clicks, frame steps, key presses and messages. It then checks the
 * scene objects, the saved prefs, and the lines the game prints to the console, which `Play`
 * captures. Because `Play.Count` and `Play.Lines` read everything printed since the start, the
 * expected counts are totals and not per-step differences.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start, the main menu, level selection and the managers.</summary>
public class MenuTests
{
    /// <summary>
    /// Counts the root objects returned by `Host.Roots` that carry the given tag, so a manager or
    /// menu that is created twice shows up as 2.
    /// </summary>
    static int Tagged(string tag)
    {
        // The tag is compared by plain equality, so objects with no tag never match a real tag
        // name.
        return Host.Roots().Count(g => g.tag == tag);
    }

    [Fact]
    public void GameStart_CreatesMenuAndManagersOnce_AndShowsRewardWhileSet()
    {
        // One start must create each menu and manager exactly once, set the scene to load to 1,
        // and print the startup reward once.
        Play.Start();
        foreach (string tag in new[] { "MainMenu", "AdsManager", "PlayGamesManager", "FacebookManager", "AudioManager", "MessageSystem" })
            Assert.Equal(1, Tagged(tag));
        Assert.Equal(1, Constants.scenetoload);
        Assert.Equal(1, Play.Count("[prefab] Menu/StartupReward"));

        // Back at scene 0 the kept managers are not made again; the reward shows only while set.
        PlayerPrefs.SetInt("StartupRewardStatus", 0);
        // Reloading scene 0 with the reward status cleared must neither duplicate the managers nor
        // print the reward again. The reward count stays at the 1 from the first start.
        SceneManager.LoadScene(0);
        Play.Do("frames 1");
        foreach (string tag in new[] { "MainMenu", "AdsManager", "PlayGamesManager", "FacebookManager", "AudioManager", "MessageSystem" })
            Assert.Equal(1, Tagged(tag));
        Assert.Equal(1, Play.Count("[prefab] Menu/StartupReward"));
    }

    [Fact]
    public void SoundButtons_FlipStatusAndSprite_BeforeTheClickSound()
    {
        Play.Start();
        AudioSource music = Play.Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        // The first click opens the settings drop-down so that the music and sound buttons exist.
        // Each later click on a button toggles both the saved status and the button sprite.
        Play.Do("click SettingsButton SettingDropDownButton", "click MusicButton MusicButton");
        Assert.False(PlayerPrefsManager.GetMusicStatus());
        Assert.False(music.isPlaying);
        Assert.Equal("MusicOff", Play.Get<Image>("MusicButton").sprite.name);
        Play.Do("click MusicButton MusicButton");
        Assert.True(music.isPlaying);
        Assert.Equal("MusicOn", Play.Get<Image>("MusicButton").sprite.name);

        // This takes the click-sound total before the sound tests, because opening the drop-down
        // and the music clicks may already have printed some.
        int clicks = Play.Count("[sound] DefaultButtonSfx");
        Play.Do("click SfxButton SfxButton");
        Assert.False(PlayerPrefsManager.GetSfxStatus());
        Assert.Equal("SfxOff", Play.Get<Image>("SfxButton").sprite.name);
        // Turning sound effects off adds no click sound, so the status is switched before the
        // click sound is decided. Turning it back on adds exactly one click sound.
        Assert.Equal(clicks, Play.Count("[sound] DefaultButtonSfx"));
        Play.Do("click SfxButton SfxButton");
        Assert.Equal(clicks + 1, Play.Count("[sound] DefaultButtonSfx"));
    }

    [Fact]
    public void SettingsDropDown_OpensAndCloses_SignOutOnlyForSignedInServices_LinksAndEscape()
    {
        Play.Start();
        // With no service signed in, the drop-down shows music and privacy but neither sign-out
        // button. A second click closes it again.
        Play.Do("click SettingsButton SettingDropDownButton");
        Assert.NotNull(Play.Find("MusicButton"));
        Assert.NotNull(Play.Find("PrivacyPolicyButton"));
        Assert.Null(Play.Find("GLogOutButton"));
        Assert.Null(Play.Find("FLogOutButton"));
        Play.Do("click SettingsButton SettingDropDownButton");
        Assert.Null(Play.Find("MusicButton"));

        // Play Games signs in 3 s after the start; Facebook only through the share button.
        Play.Do("frames 200", "click SettingsButton SettingDropDownButton");
        Assert.NotNull(Play.Find("GLogOutButton"));
        Assert.Null(Play.Find("FLogOutButton"));
        // The Facebook log-in settles within two frames. The drop-down is closed and reopened so
        // it is rebuilt and now lists the Facebook sign-out button.
        Play.Do("click FacebookButton FacebookButton", "frames 2", "click SettingsButton SettingDropDownButton",
            "click SettingsButton SettingDropDownButton");
        Assert.NotNull(Play.Find("FLogOutButton"));

        // Each link button only prints the address it opens, which the two checks below match.
        Play.Do("click PrivacyPolicyButton PrivacyPolicy", "click MoreGamesButton MoreGames");
        Assert.Contains("[url] http://publisher.example/privacy.html", Play.Printed);
        Assert.Contains("[url] market://search?q=pub:Sample+Publisher", Play.Printed);
        Assert.False(Host.quit);
        // Escape on the main menu quits the game.
        Play.Do("key Escape");
        Assert.True(Host.quit);
    }

    [Fact]
    public void FacebookShare_LogsInFirst_ThenPaysTheBonusOnce_AndSignsOut()
    {
        Play.Start();
        // The log-in finishes one frame after the click. The 2000 credit bonus is paid one frame
        // after that, together with a message. The flag for a finished share still stays false.
        Play.Do("click FacebookButton FacebookButton");
        Assert.False(FB.IsLoggedIn);
        Play.Do("frames 1");
        Assert.True(FB.IsLoggedIn);
        Assert.Equal(0, PlayerPrefsManager.AvailableCredit);
        Play.Do("frames 1");
        Assert.Equal(2000, PlayerPrefsManager.AvailableCredit);
        Assert.Equal("Bonus of 2000$ Recieved", Play.Text("Message"));
        Assert.False(PlayerPrefsManager.FacebookShareDone);

        // A second click shares again, for two share lines in total, but the credit stays at 2000,
        // so the bonus is paid once.
        Play.Do("click FacebookButton FacebookButton", "frames 2");
        Assert.Equal(2, Play.Count("[facebook] share https://play.google.com/store/apps/details?id=com.example.stuntgame"));
        Assert.Equal(2000, PlayerPrefsManager.AvailableCredit);
        // After 80 more frames the bonus message has been removed.
        Play.Do("frames 80");
        Assert.Null(Play.Find("Message"));

        Play.Do("click SettingsButton SettingDropDownButton", "click FLogOutButton FBLogOut");
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void FacebookSdk_StartsWithTheGame_AndPausesItWhileItsScreenCovers()
    {
        Play.Start();
        Assert.True(FB.IsInitialized);
        Assert.Contains("[facebook] app activated", Play.Printed);
        Play.Do("click FacebookButton FacebookButton");
        // The game is paused from the click until the second frame, and time runs again at normal
        // speed once the Facebook step is over.
        Assert.Equal(0f, Time.timeScale);
        Play.Do("frames 1");
        Assert.Equal(0f, Time.timeScale);
        Play.Do("frames 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PlayGamesButtons_SignInFirst_ShowScreens_AndSignOut()
    {
        Play.Start();
        // The leaderboard click signs in first if needed and then shows the leaderboard screen.
        Play.Do("click LeaderBoardButton ShowLeaderBoard");
        Assert.True(PlayGamesManager.instance.IsloggedIn());
        Assert.Contains("[play games] leaderboard screen", Play.Printed);
        Play.Do("click AchievementsButton ShowAchivements");
        Assert.Contains("[play games] achievements screen", Play.Printed);
        Play.Do("click SettingsButton SettingDropDownButton", "click GLogOutButton GLogOut");
        Assert.False(PlayGamesManager.instance.IsloggedIn());
        // After signing out, the achievements click signs in again and shows the screen a second
        // time.
        Play.Do("click AchievementsButton ShowAchivements");
        Assert.True(PlayGamesManager.instance.IsloggedIn());
        Assert.Equal(2, Play.Count("[play games] achievements screen"));
    }

    [Fact]
    public void PlayGames_SignsInAfterThreeSeconds_AndReportsOnlyNamedAchievementsWhileSignedIn()
    {
        Play.Start();
        PlayGamesManager games = PlayGamesManager.instance;
        // This call comes before the sign-in and must print no achievement line.
        games.UpdateModeAchivements(1);
        // At 170 frames the player is not yet signed in; at 185 frames the player is. This
        // brackets the three-second delay.
        Play.Do("frames 170");
        Assert.False(games.IsloggedIn());
        Play.Do("frames 15");
        Assert.True(games.IsloggedIn());
        Assert.Empty(Play.Lines("[play games] achievement "));

        // Five calls while signed in must print exactly these three achievement lines in this
        // order, along with a single score line.
        games.UpdateCharactoerAchivements("Kong Chino");
        games.UpdateCharactoerAchivements("kong chino");
        games.UpdateModeAchivements(0);
        games.UpdateModeAchivements(2);
        games.UpdateLevelsAchivements(1);
        games.UpdateLeaderboardScore(300);
        Assert.Equal(new[] { GPGSIds.achievement_kong_chino_unlocked, GPGSIds.achievement_jungle_mode_unlocked,
            GPGSIds.achievement_super_mode_king }, Play.Lines("[play games] achievement "));
        Assert.Equal(new[] { "300 on " + GPGSIds.leaderboard_high_score }, Play.Lines("[play games] score "));

        // After signing out, a further achievement call prints nothing, so the total stays at 3.
        games.SignOut();
        games.UpdateCharactoerAchivements("Ashley");
        Assert.Equal(3, Play.Lines("[play games] achievement ").Length);
    }

    [Fact]
    public void Ads_LoadAndShow_VideoFallsBackToInterstitial_TestSuite()
    {
        Play.Start();
        AdsManager ads = AdsManager.Instance;
        ads.LoadAllAds();
        // The first video call plays the loaded video. The second, with no video left, shows the
        // interstitial instead.
        ads.ShowVideoAds();
        Assert.Contains("[ads] video shown", Play.Printed);
        ads.ShowVideoAds();
        Assert.Contains("[ads] interstitial shown", Play.Printed);
        // After both kinds are reloaded, an interstitial call shows a second interstitial.
        ads.LoadVideoAds();
        ads.LoadInstertitialsAds();
        ads.ShowInstertitialsAds();
        Assert.Equal(2, Play.Count("[ads] interstitial shown"));
        ads.ShowAdsPanel();
        Assert.Contains("[ads] mediation test suite", Play.Printed);
    }

    [Fact]
    public void PlayButton_OpensLevelSelection()
    {
        Play.Start();
        Play.Do("click PlayButton PlayButton", "frames 1");
        Assert.NotNull(Play.Find("LevelSelection(Clone)"));
        Assert.Null(Play.Find("MainMenu(Clone)"));
    }

    [Fact]
    public void ModePicker_WrapsBothWays_ShowsDescription_AndStoresTheMode()
    {
        // The saved mode is 2. Right wraps it to 0, the first Left wraps it back to 2, and the
        // next Left moves it to 1. Each step updates the description and enables only the current
        // mode's image.
        Play.Start(("CurrentMode", 2));
        Play.Do("click PlayButton PlayButton", "frames 1");
        Assert.Equal("Jungle mode", Play.Text("ModeDescription"));
        Assert.False(Play.Get<Image>("Mode0").enabled);
        Play.Do("click RightButton RightButton");
        Assert.Equal(0, Constants.CurrentMode);
        Assert.Equal("Adventure mode", Play.Text("ModeDescription"));
        Assert.True(Play.Get<Image>("Mode0").enabled);
        Assert.False(Play.Get<Image>("Mode2").enabled);
        Play.Do("click LeftButton LeftButton");
        Assert.Equal(2, PlayerPrefsManager.CurrentMode);
        Play.Do("click LeftButton LeftButton");
        Assert.Equal(1, PlayerPrefsManager.CurrentMode);
        Assert.Equal("Super mode", Play.Text("ModeDescription"));
    }

    [Fact]
    public void LevelSelection_LocksStarsHighlighterScroll_AndLockedLevelPopup()
    {
        // The saved game has levels up to 2 open, level 1 current, stars on levels 0 and 1, and
        // 750 credit.
        Play.Start(("UnlockLevels", 2), ("CurrentLevel", 1), ("LevelStars0", 3), ("LevelStars1", 2), ("AvailableCredit", 750));
        Play.Do("click PlayButton PlayButton", "frames 1");
        Assert.Equal("750$", Play.Text("Credit"));
        // The level buttons are named by index. Each button's layout child holds the number text,
        // the lock, and star images at children 2 to 4.
        Transform level0 = Play.Find("0").transform, level1 = Play.Find("1").transform, level3 = Play.Find("3").transform;
        Assert.False(level0.GetChild(0).GetChild(1).gameObject.activeSelf);
        Assert.Equal("01", level0.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.All(new[] { 2, 3, 4 }, s => Assert.Equal("StarOn", level0.GetChild(0).GetChild(s).GetComponent<Image>().sprite.name));
        // The current level: the highlighter is its first child, its layout the second.
        Assert.Equal("LevelHighlighter", level1.GetChild(0).name);
        Assert.Equal("02", level1.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.False(level1.GetChild(1).GetChild(1).gameObject.activeSelf);
        Assert.Equal("StarOn", level1.GetChild(1).GetChild(3).GetComponent<Image>().sprite.name);
        Assert.Equal("StarOff", level1.GetChild(1).GetChild(4).GetComponent<Image>().sprite.name);
        Assert.True(level3.GetChild(0).GetChild(1).gameObject.activeSelf);
        // The level list is scrolled so the current level is in view.
        Assert.Equal(-300f, ((RectTransform)Play.Find("Content").transform).anchoredPosition.x, 3);
        Assert.Equal(60, Constants.timePerLevel[19]);

        // Clicking the open level 2 makes it current and moves the highlighter under it. Clicking
        // the locked level 3 leaves the current level at 2 and shows a message.
        Play.Do("click 2 LevelButton");
        Assert.Equal(2, PlayerPrefsManager.CurrentLevel);
        Assert.Equal("2", Play.Find("LevelHighlighter").transform.parent.name);
        Play.Do("click 3 LevelButton");
        Assert.Equal(2, Constants.CurrentLevel);
        Assert.Equal("Level Locked!", Play.Text("Message"));
        // A second message a second later stays up its full 1.3 s.
        Play.Do("frames 60", "click 4 LevelButton", "frames 70");
        Assert.NotNull(Play.Find("Message"));
        Play.Do("frames 10");
        Assert.Null(Play.Find("Message"));

        // Back returns from level selection to the main menu within one frame.
        Play.Do("click BackButton BackButton", "frames 1");
        Assert.NotNull(Play.Find("MainMenu(Clone)"));
        Assert.Null(Play.Find("LevelSelection(Clone)"));
    }

    [Fact]
    public void LanguageList_ListsKnownLanguages_AndAChoiceSetsTheLanguage()
    {
        Play.Start();
        Play.Do("click PlayButton PlayButton", "frames 1");
        UIPopupList list = Play.Get<UIPopupList>("Languages");
        Assert.Equal(new[] { "English", "Francais" }, list.items);
        Assert.Equal("English", list.value);
        // A selection sent to the list changes the global localization language.
        Play.Do("send Languages Select Francais");
        Assert.Equal("Francais", Localization.language);
    }

    [Fact]
    public void Loading_ShowsProgress_ThenLoadsTheChosenScene_KeepingTheManagers()
    {
        Play.Start();
        // Two frames into loading, the progress shows 20%, the bar is a fifth full, and the
        // spinner has turned 2 degrees backwards, which reads as 358.
        Play.Do("click PlayButton PlayButton", "frames 1", "click StartButton StartButton", "frames 2");
        Assert.Equal("20%", Play.Text("Percent"));
        Assert.Equal(0.2f, Play.Get<Image>("Bar").fillAmount, 3);
        Assert.Equal(-2f, Play.Find("Spinner").transform.eulerAngles.z - 360f, 3);
        // Four frames later scene 1 has loaded and the loading screen is gone. The game manager is
        // present and the audio and ad managers are kept.
        Play.Do("frames 4");
        Assert.Contains("[scene] 1", Play.Printed);
        Assert.Null(Play.Find("Loading(Clone)"));
        Assert.NotNull(Play.Find("GameManager"));
        Assert.NotNull(AudioManager.Instance);
        Assert.NotNull(Play.Find("AdsManager(Clone)"));
    }
}
