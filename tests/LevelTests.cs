/*
 * Drives whole levels through the Play helper and checks what the game leaves behind. Each test
 * first builds a fresh game with Play.ToLevel, or with Play.Start followed by Play.Enter, because
 * state in Constants and PlayerPrefsManager is static and would otherwise carry over. Play.Do then
 * runs script steps: "frames n" advances time, "touch", "hit" and "leave" deliver trigger or
 * collision contact, "click" names a button and a handler, "send" sends a message and "key"
 * presses a key. Results are read from the printed log (Printed, Count, Lines), from objects
 * looked up by name (Find, Get, Text) and from the static state. Sixty frames take one second off
 * LevelPlayTime, so a frame is 1/60 s, and frame counts below are picked on either side of the
 * game's delays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>A level from its start to its end menus.</summary>
public class LevelTests
{
    /// <summary>
    /// Backdrops are looked up by tag, not by name, and a level start is expected to show exactly
    /// one of them.
    /// </summary>
    static readonly string[] Backdrops = { "bggreen", "bgsnow", "bgnight" };

    static bool Shown(string tag) { return GameObject.FindGameObjectWithTag(tag) != null; }

    /// <summary>
    /// Steps one frame before each read, so the first value already reflects one frame of motion,
    /// and the list holds exactly `frames` values.
    /// </summary>
    static List<float> Sample(Func<float> read, int frames)
    {
        List<float> values = new List<float>();
        for (int i = 0; i < frames; i++)
        {
            Play.Do("frames 1");
            values.Add(read());
        }
        return values;
    }

    /// <summary>
    /// xUnit rounds both values to two decimal places before comparing, which absorbs float error
    /// from the quaternion maths in the transform stub.
    /// </summary>
    static void Near(float expected, float actual) { Assert.Equal(expected, actual, 2); }

    [Fact]
    public void LevelStart_LoadsLevelAndPlayer_ResetsTheRun_PlacesThePlayer_AndCountsTimeDown()
    {
        // These values are set to something other than a fresh run's, so the asserts below show
        // that starting the level resets them.
        Constants.Score = 900;
        Constants.isGameOver = true;
        // Mode 1 and level 6 pick the prefab folder and the two-digit name: "Levels1/Level06".
        // With the default mode 0 and level 1 the test below expects "Levels0/Level01".
        Play.ToLevel(("CurrentMode", 1), ("UnlockLevels", 6), ("CurrentLevel", 6));
        Assert.Contains("[prefab] Levels1/Level06", Play.Printed);
        Assert.Contains("[prefab] Character/player00", Play.Printed);
        Assert.Equal(0, Constants.Score);
        Assert.False(Constants.isGameOver);
        Vector3 start = Play.Player.transform.position;
        Near(-37.01f, start.x);
        Near(-7.22f, start.y);
        Near(8f, start.z);
        Near(90f, Play.Player.transform.eulerAngles.y);
        Assert.Single(Backdrops, Shown);
        Assert.True(Play.Get<AudioSource>("Music").isPlaying);
        Assert.True(HZVideoAd.IsAvailable());
        float left = Constants.LevelPlayTime;
        Assert.InRange(left, 59f, 60f);
        // One second of frames is expected to take exactly one second off the time left.
        Play.Do("frames 60");
        Near(left - 1f, Constants.LevelPlayTime);
    }

    [Fact]
    public void LevelStart_PosesByLevel_AndPlayerPrefabPaths()
    {
        // Level 17 has its own start pose, unlike level 6 above.
        Play.ToLevel(("UnlockLevels", 19), ("CurrentLevel", 17));
        Near(0.02731514f, Play.Player.transform.position.x);
        Near(2f, Play.Player.transform.position.y);

        // Start, then Enter, lets the test set Constants directly between them; character 2 is
        // expected to load player02 with the car controller.
        Play.Start();
        Constants.modeSpecificCharacterSelection = true;
        Constants.CurrentMode = 0;
        Constants.CurrentCharacter = 2;
        Play.Enter();
        Assert.Contains("[prefab] Character/player02", Play.Printed);
        Assert.NotNull(Play.Player.GetComponent<MyCarControl>());
    }

    [Fact]
    public void Pickups_CoinsAndStarsScore_BananaSparks_LogsFall_LightsGo()
    {
        Play.ToLevel();
        Play.Do("touch Coin", "touch Star");
        Assert.Equal("200$", Play.Text("Score"));
        // Star and coin are expected to spawn the same coinPS effect, one each.
        Assert.Equal(2, Play.Count("[prefab] coinPS"));
        Assert.Contains("[sound] coinCollected", Play.Printed);
        Play.Do("touch Banana", "touch Log", "touch Lights");
        Assert.Contains("[sound] Banana", Play.Printed);
        Assert.Contains("[prefab] Spark", Play.Printed);
        Assert.False(Play.Get<Rigidbody>("LogBody").isKinematic);
        // Lights is expected to be gone at once, while the coin and banana only vanish within the
        // next ten frames.
        Assert.Null(Play.Find("Lights"));
        Play.Do("frames 10");
        Assert.Null(Play.Find("Coin"));
        Assert.Null(Play.Find("Banana"));
    }

    [Fact]
    public void LeftBehind_FailsAfterTwoSeconds_AndNothingEndsTheLevelTwice()
    {
        Play.ToLevel();
        // isGameOver is expected as soon as 100 frames (about 1.67 s) have run, before the failed
        // menu exists; the menu only appears in the 200 frames that follow.
        Play.Do("touch LeftBehind", "frames 100");
        Assert.True(Constants.isGameOver);
        Assert.Null(Play.Find("LevelFailedMenu(Clone)"));
        // These later contacts would each end the level another way, so the counts of one failed
        // menu, no clear menu and no splash show that only the first ending counts.
        Play.Do("touch ParkingLot", "touch Sea", "touch AnimTrigger", "frames 200");
        Assert.NotNull(Play.Find("LevelFailedMenu(Clone)"));
        Assert.Equal(1, Play.Count("[prefab] Menu/LevelFailedMenu"));
        Assert.Equal(0, Play.Count("[prefab] Menu/LevelClearMenu"));
        Assert.Equal(0, Play.Count("[prefab] WaterSplash"));
    }

    [Fact]
    public void Sea_SplashesStopsTheCameraAndFails_AnimTrigger_FinishesThenClearsOnce()
    {
        Play.ToLevel();
        // 130 frames (about 2.17 s) is past the two-second delay before the failed menu.
        Play.Do("touch Sea", "frames 130");
        Assert.Contains("[prefab] WaterSplash", Play.Printed);
        Assert.False(Play.Get<FollowTarget>("MainCamera").enabled);
        Assert.False(Play.Get<SmoothFollow>("MainCamera").enabled);
        Assert.NotNull(Play.Find("LevelFailedMenu(Clone)"));

        Play.ToLevel();
        Play.Do("touch AnimTrigger", "frames 95");
        Assert.Contains("[animation] player00(Clone): FinishLineAnim01", Play.Printed);
        Assert.False(Play.Get<FollowTarget>("MainCamera").enabled);
        // Twenty frames after the parking lot no clear menu is expected yet; after 80 more,
        // exactly one.
        Play.Do("touch ParkingLot", "frames 20");
        Assert.Null(Play.Find("LevelClearMenu(Clone)"));
        Play.Do("frames 80");
        Assert.Equal(1, Play.Count("[prefab] Menu/LevelClearMenu"));
    }

    [Fact]
    public void PlayerPickups_SwapThePlayerInPlace_AndTheCameraFollowsTheNewOne()
    {
        Play.ToLevel(("UnlockLevels", 1), ("CurrentLevel", 1));
        GameObject first = Play.Player;
        Play.Do("touch Player1", "frames 2");
        // Assert.Null would test the reference, which is still set; the == operator of
        // UnityEngine.Object is what reports a destroyed object as null.
        Assert.True(first == null);
        Assert.Equal("player01(Clone)", Play.Player.name);
        // The new player is expected to take the old one's pose, the level-6 start values checked
        // in the first test.
        Near(-37.01f, Play.Player.transform.position.x);
        Near(90f, Play.Player.transform.eulerAngles.y);
        Assert.Equal(0.7f, Time.timeScale);
        Assert.Same(Play.Player.transform, Play.Get<FollowTarget>("MainCamera").target);
        Play.Do("touch Player2", "frames 2");
        Assert.NotNull(Play.Player.GetComponent<MyCarControl>());
    }

    [Fact]
    public void Riding_CrocoPlatformRhinoBoatCarry_TilesFallAfterTheirDelay_AndASwappedPlayerRides()
    {
        Play.ToLevel();
        // Hitting and leaving the log while on the crocodile must not take the player off the
        // crocodile.
        Play.Do("hit Croco", "hit Log", "leave Log");
        Assert.Equal("Croco", Play.Player.transform.parent.name);
        Play.Do("leave Croco", "hit Platform");
        Assert.Equal("Platform", Play.Player.transform.parent.name);
        Play.Do("leave Platform");
        Assert.Null(Play.Player.transform.parent);

        Transform rhino = Play.Find("Rhino").transform, boat = Play.Find("Boat").transform;
        float rhinoX = rhino.position.x, boatX = boat.position.x;
        Play.Do("touch Rhino", "frames 10");
        Assert.Same(rhino, Play.Player.transform.parent);
        // Ten frames of the rhino's move are expected to carry it exactly one unit along x.
        Near(rhinoX + 1f, rhino.position.x);
        Play.Do("leave Rhino", "hit Boat", "frames 200");
        Assert.Same(boat, Play.Player.transform.parent);
        // After 200 frames the boat is expected to have travelled between 10 and 10.2 units.
        Assert.InRange(boat.position.x, boatX + 10f, boatX + 10.2f);
        Play.Do("leave Boat");
        Assert.Null(Play.Player.transform.parent);

        // At 25 frames the tile still holds, and by 35 frames it has begun to fall, so its delay
        // lies between them.
        Play.Do("hit Tile", "frames 25");
        Assert.True(Play.Get<Rigidbody>("Tile").isKinematic);
        Play.Do("frames 10");
        Assert.False(Play.Get<Rigidbody>("Tile").isKinematic);

        // After a swap the carriers, the eagle and the star take the new player; another
        // collider's contact neither carries nor drops the player.
        Play.ToLevel();
        Collider log = Play.Get<Collider>("Log");
        // A stay contact whose other collider is the log, not the player, must not parent the
        // player to the ground.
        Play.Find("Ground").SendMessage("OnCollisionStay", new Collision(log));
        Assert.Null(Play.Player.transform.parent);
        Play.Do("touch Player1", "frames 2");
        foreach (string carrier in new[] { "touch Rhino", "hit Boat", "hit Ground" })
        {
            string name = carrier.Split(' ')[1];
            Play.Do(carrier);
            // The rhino is a trigger, so it gets OnTriggerExit with the log's collider; the others
            // get OnCollisionExit. Either way a non-player exit must leave the player parented.
            Play.Find(name).SendMessage(name == "Rhino" ? "OnTriggerExit" : "OnCollisionExit", name == "Rhino" ? log : new Collision(log));
            Assert.Equal(name, Play.Player.transform.parent.name);
            Play.Do("leave " + name);
            Assert.Null(Play.Player.transform.parent);
        }
        Play.Player.transform.position = new Vector3(50f, 1f, 0f);
        Play.Do("touch Eagle", "touch RisingStar", "frames 1");
        // The eagle's joint must grab the swapped player's rigidbody, not the destroyed first
        // player's.
        Assert.Same(Play.Player.GetComponent<Rigidbody>(), Play.Get<FixedJoint>("Eagle").connectedBody);
        // The eagle's body is expected half a unit to the right of its hand, the same offset the
        // flight test checks.
        Near(Play.Find("Hand").transform.position.x + 0.5f, Play.Find("EagleBody").transform.position.x);
        Assert.True(Play.Player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void CarControl_SameRules_BananaSparks_CameraStopsAtTheSea_NoSecondEnd()
    {
        Play.Start();
        Constants.CurrentCharacter = 2;
        Play.Enter();
        Play.Do("touch Banana");
        Assert.Contains("[prefab] Spark", Play.Printed);
        Play.Do("hit Croco", "hit Log", "leave Log");
        Assert.Equal("Croco", Play.Player.transform.parent.name);
        Play.Do("touch Sea", "frames 2");
        // The camera's x is recorded two frames after the sea touch; moving the player afterwards
        // and running 200 frames must not change it.
        Vector3 camera = Play.Find("MainCamera").transform.position;
        Play.Player.transform.position = new Vector3(20f, -5f, 0f);
        Play.Do("touch ParkingLot", "touch AnimTrigger", "frames 200");
        Assert.Equal(camera.x, Play.Find("MainCamera").transform.position.x);
        // The sea already failed the level, so the later parking lot and finish trigger must add
        // no menus.
        Assert.Equal(1, Play.Count("[prefab] Menu/LevelFailedMenu"));
        Assert.Equal(0, Play.Count("[prefab] Menu/LevelClearMenu"));
    }

    [Fact]
    public void Pause_StopsTimeAndHidesTheHud_ResumeRestoresBoth()
    {
        Play.ToLevel();
        Play.Do("click PauseButton PauseGame", "frames 5");
        Assert.NotNull(Play.Find("PauseMenu(Clone)"));
        // Paused means a time scale of 0, so the 30 frames below must leave LevelPlayTime
        // unchanged.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Constants.isGamePause);
        Assert.Null(Play.Find("HUD"));
        float left = Constants.LevelPlayTime;
        Play.Do("frames 30");
        Assert.Equal(left, Constants.LevelPlayTime);
        Play.Do("click ResumeButton ResumeButton", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Constants.isGamePause);
        Assert.NotNull(Play.Find("HUD"));
        Assert.Null(Play.Find("PauseMenu(Clone)"));
    }

    [Fact]
    public void LevelClear_NewestLevel_UnlocksReportsAndPaysTheBonus()
    {
        Play.ToLevel();
        // Waiting 200 frames before the coin and the parking lot keeps time in the run; the bonus,
        // credit, unlock, progress, leaderboard score and three stars are all expected from this
        // one clear of the newest level.
        Play.Do("frames 200", "touch Coin", "touch ParkingLot", "frames 1");
        Assert.Contains("[sound] LevelClearSfx", Play.Printed);
        Assert.Equal("Bonus Collected: 600$", Play.Text("Bonus"));
        Assert.Equal(600, PlayerPrefsManager.AvailableCredit);
        Assert.Equal(1, PlayerPrefsManager.GetUnlockLevels());
        Assert.Equal(5, PlayerPrefsManager.GameProgress);
        Assert.Equal(new[] { "10000 on " + GPGSIds.leaderboard_high_score }, Play.Lines("[play games] score "));
        // Clearing level 0 is expected to report no achievement.
        Assert.Empty(Play.Lines("[play games] achievement "));
        Assert.Equal(3, PlayerPrefsManager.GetLevelStars(0));
        Assert.Null(Play.Find("HUD"));
    }

    [Fact]
    public void LevelClear_ReplayChangesNothing_AndLevelAchievementsPastSevenUnlocked()
    {
        // Level 0 with three levels unlocked is a replay, so unlock count, progress and the
        // leaderboard must not change.
        Play.ToLevel(("UnlockLevels", 3), ("CurrentLevel", 0));
        Play.Do("frames 200", "touch ParkingLot", "frames 1");
        Assert.Equal(3, PlayerPrefsManager.GetUnlockLevels());
        Assert.Equal(0, PlayerPrefsManager.GameProgress);
        Assert.Empty(Play.Lines("[play games] score "));

        // Clearing level 8 in mode 2 with eight levels unlocked is expected to raise the unlock
        // count to 9 and report that mode's achievement.
        Play.ToLevel(("UnlockLevels", 8), ("CurrentLevel", 8), ("CurrentMode", 2));
        Play.Do("frames 200", "touch ParkingLot", "frames 1");
        Assert.Equal(9, PlayerPrefsManager.GetUnlockLevels());
        Assert.Equal(new[] { GPGSIds.achievement_jungle_mode_master }, Play.Lines("[play games] achievement "));
    }

    [Fact]
    public void LevelClear_ThreeTwoOneStars_ByShareOfTimeLeft()
    {
        foreach (var (timeLeft, stars) in new[] { (36.6f, 3), (33f, 2), (30f, 1) })
        {
            Play.ToLevel();
            // Set after ToLevel so that the clear one frame later sees this value instead of the
            // freshly reset time.
            Constants.LevelPlayTime = timeLeft;
            Play.Do("touch ParkingLot", "frames 1");
            Assert.Equal(stars, PlayerPrefsManager.GetLevelStars(0));
            Assert.Equal(stars, Constants.starsPerLevel[0]);
            // Star2 is expected only for two or more stars and Star3 only for three.
            Assert.Equal(stars >= 2, Play.Find("Star2") != null);
            Assert.Equal(stars == 3, Play.Find("Star3") != null);
        }
    }

    [Fact]
    public void LevelClearButtons_Next_Restart_AndMainMenu_WithAdsAndLoading()
    {
        Play.ToLevel(("UnlockLevels", 1));
        // Next is expected to move both the saved and the current level from 0 to 1 and show a
        // video ad; the new level prefab only appears eight frames later.
        Play.Do("touch ParkingLot", "frames 1", "click NextButton NextButton");
        Assert.Equal(1, PlayerPrefsManager.CurrentLevel);
        Assert.Equal(1, Constants.CurrentLevel);
        Assert.Contains("[ads] video shown", Play.Printed);
        Play.Do("frames 8");
        Assert.Contains("[prefab] Levels0/Level01", Play.Printed);
        Play.Do("touch ParkingLot", "frames 1", "click RestartButton RestartButton", "frames 8");
        // Restart reloads the same level, so Level01 is now printed twice and a second ad has been
        // shown.
        Assert.Equal(2, Play.Count("[prefab] Levels0/Level01"));
        Assert.Equal(2, Play.Count("[ads] video shown"));
        Play.Do("touch ParkingLot", "frames 1", "click MainMenuButton MainMenuButton", "frames 8");
        // Main menu is expected to load scene 0, making two such loads in the log.
        Assert.Equal(2, Play.Count("[scene] 0"));
        Assert.NotNull(Play.Find("MainMenu(Clone)"));
    }

    [Fact]
    public void LevelFailedMenu_ShowsTheReason_TheBonus_AndCreditsIt()
    {
        Play.ToLevel();
        // One coin is expected to give a bonus of 100, and the left-behind fail to pick reason
        // sprite FailReason1.
        Play.Do("touch Coin", "touch LeftBehind", "frames 130");
        Assert.Contains("[sound] LevelFailedSfx", Play.Printed);
        Assert.Equal("FailReason1", Play.Get<Image>("Reason").sprite.name);
        Assert.Equal("Bonus Collected: 100$", Play.Text("Bonus"));
        Assert.Equal(100, PlayerPrefsManager.AvailableCredit);
    }

    [Fact]
    public void RateUs_OnEvenLevelsUntilAnswered_LikeAndDisLike()
    {
        Play.ToLevel();
        // A rate prompt is expected at level 0 while no answer is stored, and it hides the HUD.
        Play.Do("send GameManager CheckForRateUs", "frames 1");
        Assert.NotNull(Play.Find("RateUsMenu(Clone)"));
        Assert.Null(Play.Find("HUD"));
        Play.Do("click LikeButton Like");
        Assert.NotNull(Play.Find("RateStars"));
        Play.Do("frames 10");
        // Ten frames after Like the store page is opened, status 1 is stored and the prompt
        // closes, so a second check must not open it again.
        Assert.Contains("[url] market://details?id=com.example.stuntgame", Play.Printed);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUsStatus"));
        Assert.NotNull(Play.Find("HUD"));
        Assert.Null(Play.Find("RateUsMenu(Clone)"));
        Play.Do("send GameManager CheckForRateUs");
        Assert.Equal(1, Play.Count("[prefab] Menu/RateUsMenu"));

        Play.ToLevel(("UnlockLevels", 1), ("CurrentLevel", 1));
        // Level 1 is odd, so no prompt is expected.
        Play.Do("send GameManager CheckForRateUs");
        Assert.Equal(0, Play.Count("[prefab] Menu/RateUsMenu"));
        // Setting the preference alone is enough to make the check see level 2, an even level, and
        // prompt again; DisLike is expected to store the same status 1.
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Play.Do("send GameManager CheckForRateUs", "frames 1", "click DisLikeButton DisLike", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("RateUsStatus"));
        Assert.NotNull(Play.Find("HUD"));
        Assert.Null(Play.Find("RateUsMenu(Clone)"));
    }

    [Fact]
    public void EagleFlight_CarriesThePlayerAtTheHand_HudHiddenUntilItLands()
    {
        Play.ToLevel();
        GameObject eagle = Play.Find("Eagle");
        float startX = eagle.transform.position.x;
        Play.Do("touch Eagle", "frames 1");
        Assert.Same(Play.Player.GetComponent<Rigidbody>(), eagle.GetComponent<FixedJoint>().connectedBody);
        Assert.Null(Play.Find("HUD"));
        Vector3 hand = Play.Find("Hand").transform.position, body = Play.Find("EagleBody").transform.position;
        // The eagle's body is expected 0.5 units right of and 0.2 units below its hand once the
        // player is held.
        Near(hand.x + 0.5f, body.x);
        Near(hand.y - 0.2f, body.y);
        Play.Do("frames 60");
        Assert.Null(Play.Find("HUD"));
        // After 110 frames in all, leaving the eagle is expected to find it at least ten units on,
        // with the joint released and the HUD back.
        Play.Do("frames 50", "leave Eagle");
        Assert.True(eagle.transform.position.x >= startX + 10f);
        Assert.Null(eagle.GetComponent<FixedJoint>().connectedBody);
        Assert.NotNull(Play.Find("HUD"));
    }

    [Fact]
    public void Tweens_GateGroundHammerAndRotator_RunToTheirPointsAndBack()
    {
        Play.ToLevel();
        Transform gate = Play.Find("Gate").transform, ground = Play.Find("Ground").transform;
        Transform hammer = Play.Find("Hammer").transform, rotator = Play.Find("Rotator").transform;
        // For its first 20 frames the rotator is expected not to turn, which sets its start delay
        // apart from motion.
        List<float> rotatorX = Sample(() => rotator.eulerAngles.x, 20);
        Assert.All(rotatorX, x => Assert.Equal(0f, x));
        List<float> gateY = new List<float>(), groundY = new List<float>(), hammerY = new List<float>();
        rotatorX = Sample(() =>
        {
            gateY.Add(gate.position.y);
            groundY.Add(ground.position.y);
            hammerY.Add(hammer.eulerAngles.y);
            // easeInOutBack first swings back a little, below 0.
            return rotator.eulerAngles.x > 180f ? rotator.eulerAngles.x - 360f : rotator.eulerAngles.x;
        }, 300);
        Near(3f, gateY.Max());
        // Entry 230 is taken after 231 frames; by then the gate is expected back below 1 after
        // peaking at 3, and entry 110 shows the hammer still short of 89 degrees.
        Assert.True(gateY[230] < 1f);
        Near(2f, groundY.Max());
        Assert.InRange(hammerY.Max(), 89f, 90.01f);
        Assert.True(hammerY[110] < 89f);
        Assert.InRange(rotatorX.Max(), 80f, 90.01f);
    }

    [Fact]
    public void RopeDiveWindAndScriptall_HingeFlagSpawnAndParts()
    {
        Play.ToLevel();
        Play.Do("touch Rope");
        HingeJoint hinge = Play.Player.GetComponent<HingeJoint>();
        Assert.Same(Play.Get<Rigidbody>("Rope"), hinge.connectedBody);
        Assert.True(hinge.useLimits);
        // 125 frames (about 2.08 s) is past the two seconds the rope holds; the rope is expected
        // to be destroyed with the hinge.
        Play.Do("frames 125");
        Assert.Null(Play.Player.GetComponent<HingeJoint>());
        Assert.Null(Play.Find("Rope"));
        // The next rope is held its own two seconds.
        Play.Do("touch Rope2", "frames 60");
        // Sixty frames into the second rope the hinge must still hold, since its two seconds count
        // from its own touch, not from the first rope's.
        Assert.Same(Play.Get<Rigidbody>("Rope2"), Play.Player.GetComponent<HingeJoint>().connectedBody);
        Play.Do("frames 65");
        Assert.Null(Play.Player.GetComponent<HingeJoint>());
        Assert.Null(Play.Find("Rope2"));

        Play.Do("touch DiveArea");
        Assert.True(Constants.diveCollider);
        Play.Do("leave DiveArea");
        Assert.False(Constants.diveCollider);
        Play.Do("touch WindZone");
        Assert.Contains("[prefab] Prefabs/wind", Play.Printed);

        float partX = Play.Find("Part2").transform.position.x;
        // Touching the trigger is expected to enable the part scripts and, over 60 frames, move
        // Part2 one unit along x.
        Play.Do("touch Scriptall", "frames 60");
        Assert.True(Play.Get<MyRotation>("Part1").enabled);
        Assert.True(Play.Get<SecndPingPongRotation>("Part3").enabled);
        Near(partX + 1f, Play.Find("Part2").transform.position.x);
    }

    [Fact]
    public void LightsBlink_AndTheStarRisesThenFollowsThePlayer()
    {
        Play.ToLevel();
        Light light = Play.Get<Light>("Light1");
        List<float> intensity = Sample(() => light.intensity, 60);
        // Over 60 frames the light is expected to take only the values 0 and 1.5.
        Assert.Equal(new[] { 0f, 1.5f }, intensity.Distinct().OrderBy(i => i));

        Transform star = Play.Find("RisingStar").transform;
        // After 110 frames the star is expected to have risen to between 2.9 and 3 with following
        // still off; 30 frames later following is on and the gap to the player is under half.
        Play.Do("touch RisingStar", "frames 110");
        Assert.InRange(star.position.y, 2.9f, 3f);
        Assert.False(Play.Get<followplayer>("RisingStar").enabled);
        float gap = star.position.x - Play.Player.transform.position.x;
        Play.Do("frames 30");
        Assert.True(Play.Get<followplayer>("RisingStar").enabled);
        Assert.True(star.position.x - Play.Player.transform.position.x < gap / 2f);
    }

    [Fact]
    public void SteeringKeys_HeldFromPressToRelease()
    {
        Play.ToLevel();
        Play.Do("key A");
        // Key A is expected to set left; key B to clear left and set Right, which is cleared again
        // one frame later.
        Assert.True(ourinput.left);
        Play.Do("key B");
        Assert.False(ourinput.left);
        Assert.True(ourinput.Right);
        Play.Do("frames 1");
        Assert.False(ourinput.Right);
    }

    [Fact]
    public void Camera_FollowsThePlayer_PlaysTheHitSound_StopsOnStopCamera()
    {
        Play.ToLevel();
        Play.Player.transform.position = new Vector3(5f, 1f, 0f);
        Play.Do("frames 1", "send MainCamera PlayHitSound");
        Vector3 camera = Play.Find("MainCamera").transform.position;
        // With the player at (5, 1, 0) the camera is expected at (5, 4, -10), three units above it
        // at a fixed z.
        Assert.Equal((5f, 4f, -10f), (camera.x, camera.y, camera.z));
        Assert.Contains("[sound] Hit", Play.Printed);
        Play.Do("send MainCamera StopCamera");
        Play.Player.transform.position = new Vector3(9f, 1f, 0f);
        Play.Do("frames 1");
        // After StopCamera the camera keeps x at 5 while the player moves to 9.
        Assert.Equal(5f, Play.Find("MainCamera").transform.position.x);

        // With no player the camera stays.
        Play.ToLevel();
        camera = Play.Find("MainCamera").transform.position;
        UnityEngine.Object.Destroy(Play.Player);
        Play.Do("frames 2");
        // Destroying the player must leave the camera where it was.
        Assert.Equal(camera, Play.Find("MainCamera").transform.position);
    }

    [Fact]
    public void Magnifier_FullAtTheCentre_ShrinksAndFadesTowardBothEdges()
    {
        Play.Start(("UnlockLevels", 3), ("CurrentLevel", 3));
        Play.Do("click PlayButton PlayButton", "frames 1");
        // In the level picker the item named 3 is expected at full size 1.8 and full alpha, its
        // neighbours 2 and 4 at scale 1 and alpha 0.53125, and the outer items 1 and 5 at alpha
        // 0.2.
        Assert.Equal(1.8f, Play.Find("3").transform.localScale.x, 3);
        Assert.Equal(1f, Play.Get<Image>("3").color.a, 3);
        foreach (string side in new[] { "2", "4" })
        {
            Assert.Equal(1f, Play.Find(side).transform.localScale.x, 3);
            Assert.Equal(0.53125f, Play.Get<Image>(side).color.a, 3);
        }
        Assert.Equal(0.2f, Play.Get<Image>("1").color.a, 3);
        Assert.Equal(0.2f, Play.Get<Image>("5").color.a, 3);
    }

    [Fact]
    public void HostMessages_CarGameOverFailsAtOnce_DescriptionPopup()
    {
        Play.ToLevel();
        Play.Do("send GameManager InstanstiateDescriptionPopup");
        Assert.Contains("[prefab] Description", Play.Printed);
        // No frames run before the asserts, so the fail from this message is expected at once,
        // with the failed menu spawned and the player's capsule collider off.
        Play.Do("send GameManager MyCarGameOver");
        Assert.True(Constants.isGameOver);
        Assert.Contains("[prefab] Menu/LevelFailedMenu", Play.Printed);
        Assert.False(Play.Player.GetComponent<CapsuleCollider>().enabled);
    }
}
