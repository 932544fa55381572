/*
 * Builds the object trees the game's scripts look up, as scene and prefab builders handed to Host.
 * Register ties scene indices 0 and 1, and each resource path, to a builder. A prefab builder gets
 * an empty root GameObject and fills it with children, tags, components and field values, while a
 * scene builder creates its root objects itself. The helpers Add, Tagged, Hidden, Button and
 * Picture make the objects, so each child is parented under the object passed in, and blank art
 * carries only a name. Several builders rely on child order, such as SubMenu's canvas being child
 * 0 and Thing spacing objects by the level's child count.
 */
using System;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The host's part of the game's scenes and prefabs, as Unity would load them: the objects, tags,
/// components and field values the scripts look up, and nothing more. Art is blank (named sprites
/// and clips).
/// </summary>
public static class Layouts
{
    /// <summary>
    /// Set by the first Register call. Program.Start calls Register on every fresh start, and this
    /// flag keeps the registrations from being made twice.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // Scene 0 is the menu scene and scene 1 the level scene; Program.Start loads scene 0.
        Host.RegisterScene(0, MenuScene);
        Host.RegisterScene(1, LevelScene);

        Host.RegisterPrefab("Menu/MainMenu", MainMenu);
        // Each manager prefab is only its tag and component, with no children or field values.
        Host.RegisterPrefab("Manager/AdsManager", g => Tagged<AdsManager>(g, "AdsManager"));
        Host.RegisterPrefab("Manager/PlayGamesManager", g => Tagged<PlayGamesManager>(g, "PlayGamesManager"));
        Host.RegisterPrefab("Manager/FacebookManager", g => Tagged<FacebookManager>(g, "FacebookManager"));
        // The clips are blank and named, and AudioManager finds a clip by comparing names, so
        // these strings are the only names playMusic and playSFX can reach.
        Host.RegisterPrefab("Menu/AudioManager", g => Tagged<AudioManager>(g, "AudioManager").clips =
            new[] { "Music", "DefaultButtonSfx", "PlayButtonSfx", "LevelClearSfx", "LevelFailedSfx", "coinCollected" }
                .Select(Clip).ToArray());
        // InfoPopup shows and hides the object that holds messageText, so the text sits on the
        // child "Message" and hiding it leaves the root active.
        Host.RegisterPrefab("Menu/MessageSystem", g => Tagged<InfoPopup>(g, "MessageSystem").messageText =
            Add(g, "Message", typeof(Text)).GetComponent<Text>());
        // Only a text child; no script is added to this prefab.
        Host.RegisterPrefab("Menu/StartupReward", g => Add(g, "Reward", typeof(Text)).GetComponent<Text>().text = "Startup reward");
        Host.RegisterPrefab("Menu/LevelSelection", LevelSelectionMenu);
        Host.RegisterPrefab("Menu/Loading", LoadingScreen);
        Host.RegisterPrefab("Menu/LevelClearMenu", LevelClearMenu);
        Host.RegisterPrefab("Menu/LevelFailedMenu", LevelFailedMenu);
        // The pause menu's handler is left disabled: its buttons work, and its Start, which sets
        // time running for the end-of-level menus, does not undo the pause.
        Host.RegisterPrefab("Menu/PauseMenu", g => SubMenu(g, null, "ResumeButton", "RestartButton", "MainMenuButton").enabled = false);
        // SubMenu adds the canvas as root's first child, so GetChild(0) is that canvas, and the
        // star parent starts hidden under it.
        Host.RegisterPrefab("Menu/RateUsMenu", g => SubMenu(g, null, "LikeButton", "DisLikeButton").rateUSStarParent =
            Hidden(Add(g.transform.GetChild(0).gameObject, "RateStars")));
        // These paths load as empty objects, so a script that loads them gets a bare GameObject.
        foreach (string blank in new[] { "coinPS", "Spark", "Prefabs/wind", "Description", "WaterSplash" })
            Host.RegisterPrefab(blank, g => { });
        // One prefab per mode and level: 3 modes times totalLevelsInGame (20) gives 60 paths. The
        // level number follows a literal "0", so mode 1 level 3 is "Levels1/Level03" and mode 2
        // level 12 is "Levels2/Level012".
        for (int mode = 0; mode < 3; mode++)
            for (int level = 0; level < Constants.totalLevelsInGame; level++)
                Host.RegisterPrefab("Levels" + mode + "/Level0" + level, Level);
        // Only player02 is built as the car; player00 and player01 get PlayerController and
        // addjoint.
        Host.RegisterPrefab("Character/player00", g => Player(g, false));
        Host.RegisterPrefab("Character/player01", g => Player(g, false));
        Host.RegisterPrefab("Character/player02", g => Player(g, true));
    }

    /// <summary>
    /// The components go to the GameObject constructor, so they are in place before the object is
    /// parented.
    /// </summary>
    static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>
    /// The tag is set before the component is added, and the component is returned so its fields
    /// can be set in the same expression.
    /// </summary>
    static T Tagged<T>(GameObject g, string tag) where T : Component
    {
        g.tag = tag;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Returns the same object, so a hidden child can be made and assigned in one line.
    /// </summary>
    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Blank art: only the name is set, and Program's "show" prints sprite names in brackets.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// A button is only a RectTransform and an Image, with no Button component. Program's "click"
    /// command reaches the handlers by sending the message upward from it.
    /// </summary>
    static GameObject Button(GameObject parent, string name)
    {
        return Add(parent, name, typeof(RectTransform), typeof(Image));
    }

    /// <summary>
    /// An Image child whose sprite is a blank named sprite; callers take .gameObject where they
    /// need the object.
    /// </summary>
    static Image Picture(GameObject parent, string name, string sprite)
    {
        Image image = Add(parent, name, typeof(Image)).GetComponent<Image>();
        image.sprite = Art(sprite);
        return image;
    }

    /// <summary>
    /// The menu scene holds only the camera, an event system for the selection that "click" sets,
    /// and StartGame.
    /// </summary>
    static void MenuScene()
    {
        MainCamera();
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("StartGame", typeof(StartGame));
    }

    /// <summary>
    /// The "MainCamera" tag is what Camera.main looks for, which LevelSelectionMenu reads for the
    /// magnifiers.
    /// </summary>
    static GameObject MainCamera()
    {
        GameObject camera = new GameObject("MainCamera", typeof(Camera), typeof(AudioSource));
        camera.tag = "MainCamera";
        return camera;
    }

    static void MainMenu(GameObject root)
    {
        MainMenuHandler menu = Tagged<MainMenuHandler>(root, "MainMenu");
        // NextMenu and the other menus' NextMenu and PreviousMenu hold short names of registered
        // menu prefabs, without the "Menu/" folder.
        menu.NextMenu = "LevelSelection";
        // These six buttons exist only in the tree; the handler is given no reference to them.
        foreach (string button in new[] { "PlayButton", "SettingsButton", "MoreGamesButton", "FacebookButton", "LeaderBoardButton", "AchievementsButton" })
            Button(root, button);
        // The settings drop-down starts closed.
        menu.musicButton = Hidden(Button(root, "MusicButton"));
        menu.sfxButton = Hidden(Button(root, "SfxButton"));
        menu.GLoggedOutButton = Hidden(Button(root, "GLogOutButton"));
        menu.FLoggedOutButton = Hidden(Button(root, "FLogOutButton"));
        menu.PrivacyPolicyButton = Hidden(Button(root, "PrivacyPolicyButton"));
        // Four blank sprites, told apart only by their names.
        menu.musicOnSprite = Art("MusicOn");
        menu.musicOffSprite = Art("MusicOff");
        menu.sfxOnSprite = Art("SfxOn");
        menu.sfxOffSprite = Art("SfxOff");
    }

    static void LevelSelectionMenu(GameObject root)
    {
        LevelSelection levels = root.AddComponent<LevelSelection>();
        levels.NextMenu = "Loading";
        levels.PreviousMenu = "MainMenu";
        // levelSpacing is the x step between the level buttons built below: with 300, level 4 sits
        // at x = 1200.
        levels.levelSpacing = 300;
        levels.starOnSprite = Art("StarOn");
        levels.AvailableCreditText = Add(root, "Credit", typeof(Text)).GetComponent<Text>();
        levels.LevelHighlighter = Picture(root, "LevelHighlighter", "Highlight").gameObject;
        GameObject scroll = Add(root, "Scroll", typeof(RectTransform), typeof(ScrollRect));
        levels.scroll = scroll.GetComponent<ScrollRect>();
        // The level buttons go under Content, which is also the ScrollRect's content, so scrolling
        // moves all of them together.
        levels.LevelsParent = Add(scroll, "Content", typeof(RectTransform));
        levels.scroll.content = (RectTransform)levels.LevelsParent.transform;
        // One Level entry per level, 20 in all, each pointing at its own button.
        levels.LevelsArray = new Level[Constants.totalLevelsInGame];
        for (int i = 0; i < levels.LevelsArray.Length; i++)
        {
            // The button is named by its index; its layout holds the number (child 0), the lock
            // (child 1) and three stars (children 2 to 4). The highlighter becomes child 0 of the
            // current level's button, so that layout is then its child 1.
            GameObject button = Add(levels.LevelsParent, i.ToString(), typeof(RectTransform), typeof(Image), typeof(Magnifier));
            button.transform.localPosition = new Vector3(i * levels.levelSpacing, 0f, 0f);
            // Camera.main is read while the prefab is built, so it is whichever MainCamera-tagged
            // camera exists at that moment.
            button.GetComponent<Magnifier>().cam = Camera.main;
            button.GetComponent<Magnifier>().CenterScaling = true;
            GameObject layout = Add(button, "Layout", typeof(RectTransform));
            Add(layout, "Number", typeof(Text));
            Picture(layout, "Lock", "Lock");
            // Three stars, Star1 to Star3, each starting with the StarOff sprite.
            for (int star = 1; star <= 3; star++) Picture(layout, "Star" + star, "StarOff");
            // Every level gets the same 60-second time.
            levels.LevelsArray[i] = new Level { LevelParentObj = button, levelTimeInSeconds = 60 };
        }

        // ModeDisplayStatic and ModeSelection share one object, with the mode images, description
        // text and arrow buttons as its children.
        GameObject picker = Add(root, "ModePicker", typeof(ModeDisplayStatic), typeof(ModeSelection));
        ModeDisplayStatic modes = picker.GetComponent<ModeDisplayStatic>();
        // modeList and descList line up by index: mode 0 is the image Mode0 with "Adventure mode",
        // and mode 2 is Mode2 with "Jungle mode".
        modes.modeList = Enumerable.Range(0, 3).Select(m => Picture(picker, "Mode" + m, "Mode" + m).gameObject).ToArray();
        modes.descList = new[] { "Adventure mode", "Super mode", "Jungle mode" };
        Add(picker, "ModeDescription", typeof(Text));
        Button(picker, "LeftButton");
        Button(picker, "RightButton");

        Add(root, "Languages", typeof(LanguageSelection));
        Button(root, "StartButton");
        Button(root, "BackButton");
    }

    static void LoadingScreen(GameObject root)
    {
        Loading loading = root.AddComponent<Loading>();
        // The spinner is handed over as a Transform, the bar as an Image and the percentage as a
        // Text.
        loading.loadingIconCircle = Picture(root, "Spinner", "Spinner").transform;
        loading.loadingBar = Picture(root, "Bar", "Bar");
        loading.loadingProgress = Add(root, "Percent", typeof(Text)).GetComponent<Text>();
    }

    static void LevelScene()
    {
        // The level scene holds no player or level objects; Level and Player build those as
        // prefabs.
        new GameObject("GameManager", typeof(GameManager)).tag = "GameManager";
        // The HUD root carries the menu handler, the hearts and the input script together, and is
        // tagged "HudMenu".
        GameObject hud = new GameObject("HUD", typeof(RectTransform), typeof(HudMenuHandler), typeof(HealthHearts), typeof(ourinput));
        hud.tag = "HudMenu";
        // Three hearts, Heart1 to Heart3, all with the sprite "Heart"; HealthHearts.resetHealth
        // turns every one of them back on.
        hud.GetComponent<HealthHearts>().hearts = Enumerable.Range(1, 3).Select(i => Picture(hud, "Heart" + i, "Heart").gameObject).ToArray();
        Button(hud, "PauseButton");
        // The score text gets no field reference, only the tag "ScoreText".
        Add(hud, "Score", typeof(Text)).tag = "ScoreText";
        // All three backdrops are active until GameManager picks one.
        foreach (string backdrop in new[] { "bggreen", "bgsnow", "bgnight" })
            new GameObject(backdrop, typeof(Image)) { tag = backdrop }.GetComponent<Image>().sprite = Art(backdrop);
        // The level camera is a MainCamera with SmoothFollow and FollowTarget added.
        GameObject camera = MainCamera();
        camera.AddComponent<SmoothFollow>();
        FollowTarget follow = camera.AddComponent<FollowTarget>();
        // FollowTarget's hit sound plays through the camera's own AudioSource, whose clip is the
        // blank clip "Hit".
        follow.hitSource = camera.GetComponent<AudioSource>();
        follow.hitSource.clip = Clip("Hit");
        // The offset is 3 up and 10 back along z.
        follow.offset = new Vector3(0f, 3f, -10f);
        new GameObject("EventSystem", typeof(EventSystem));
    }

    /// <summary>
    /// Every thing gets a Collider after its own components, and a tag. Its x steps by the level's
    /// child count, which already includes the new object: the first thing sits at (5, 0, 8), the
    /// third at (15, 0, 8). Children added under a thing, such as LogBody or EagleBody, do not
    /// change that count.
    /// </summary>
    static GameObject Thing(GameObject level, string name, string tag, params Type[] components)
    {
        GameObject g = Add(level, name, components.Append(typeof(Collider)).ToArray());
        g.tag = tag;
        g.transform.localPosition = new Vector3(5f * level.transform.childCount, 0f, 8f);
        return g;
    }

    static void Level(GameObject root)
    {
        // Each pair is a name and a tag, and the tag is used as written, so Star is tagged "star"
        // and Platform "Plateform".
        foreach (string[] pickup in new[] { new[] { "Coin", "Coin" }, new[] { "Star", "star" }, new[] { "Banana", "banana" },
            new[] { "Lights", "lights" }, new[] { "LeftBehind", "LeftBehind" }, new[] { "Sea", "Sea" }, new[] { "ParkingLot", "ParkingLot" },
            new[] { "AnimTrigger", "AnimTrigger" }, new[] { "Player1", "Player1" }, new[] { "Player2", "Player2" },
            new[] { "Croco", "croco" }, new[] { "Platform", "Plateform" } })
            Thing(root, pickup[0], pickup[1]);
        // Log's Rigidbody sits, kinematic, on the child LogBody, not on Log itself.
        Add(Thing(root, "Log", "Log"), "LogBody", typeof(Rigidbody)).GetComponent<Rigidbody>().isKinematic = true;
        // The tile's Rigidbody starts kinematic, and TileFallScript gets time 0.5.
        GameObject tile = Thing(root, "Tile", "Tile", typeof(TileFallScript), typeof(Rigidbody));
        tile.GetComponent<Rigidbody>().isKinematic = true;
        tile.GetComponent<TileFallScript>().time = 0.5f;
        // Rope and Rope2 share the tag "rope", and each has a Rigidbody left non-kinematic.
        Thing(root, "Rope", "rope", typeof(Rigidbody));

        // The movers head along +x: each is turned so that its own axis of travel points there.
        boatmove boat = Thing(root, "Boat", "Untagged", typeof(boatmove)).GetComponent<boatmove>();
        // All four movers get speed 0.1 and points 10.
        boat.speed = 0.1f;
        boat.points = 10f;
        boat.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        rhinomove rhino = Thing(root, "Rhino", "Untagged", typeof(rhinomove)).GetComponent<rhinomove>();
        rhino.speed = 0.1f;
        rhino.points = 10f;
        rhino.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        ziplinemove zipline = Thing(root, "Zipline", "Untagged", typeof(ziplinemove)).GetComponent<ziplinemove>();
        zipline.speed = 0.1f;
        zipline.points = 10f;
        zipline.transform.eulerAngles = new Vector3(0f, 0f, 90f);
        // The eagle also carries a FixedJoint and an Animator, and eaglepos goes on its child
        // EagleBody.
        GameObject eagle = Thing(root, "Eagle", "Untagged", typeof(eaglefly), typeof(FixedJoint), typeof(Animator));
        eagle.GetComponent<eaglefly>().speed = 0.1f;
        eagle.GetComponent<eaglefly>().points = 10f;
        eagle.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Add(eagle, "EagleBody", typeof(eaglepos));

        gatemover gate = Thing(root, "Gate", "Untagged", typeof(gatemover)).GetComponent<gatemover>();
        gate.points = 3f;
        gate.time = 2f;
        groundmover ground = Thing(root, "Ground", "Untagged", typeof(groundmover)).GetComponent<groundmover>();
        ground.points = 2f;
        ground.time = 3f;
        hammerhit hammer = Thing(root, "Hammer", "Untagged", typeof(hammerhit)).GetComponent<hammerhit>();
        hammer.points = 0.25f;
        hammer.time = 1f;
        rotationmove rotator = Thing(root, "Rotator", "Untagged", typeof(rotationmove)).GetComponent<rotationmove>();
        rotator.points = 0.25f;
        rotator.speed = 0.5f;

        Thing(root, "DiveArea", "Untagged", typeof(divetriiger));
        GameObject wind = Thing(root, "WindZone", "Untagged", typeof(instantiatePS));
        // explopos is the child WindPos, so it moves with the wind zone.
        wind.GetComponent<instantiatePS>().explopos = Add(wind, "WindPos");
        GameObject scriptall = Thing(root, "Scriptall", "Untagged", typeof(Scriptall));
        // The index from Select names the parts Part1 to Part3, holding MyRotation, Xmove and
        // SecndPingPongRotation in that order.
        scriptall.GetComponent<Scriptall>().P1 = new[] { typeof(MyRotation), typeof(Xmove), typeof(SecndPingPongRotation) }
            .Select((mover, i) => Add(scriptall, "Part" + (i + 1), mover)).ToArray();
        // Each part holds a single MonoBehaviour, its mover, so GetComponent<MonoBehaviour> finds
        // that one and all three parts start still.
        foreach (GameObject part in scriptall.GetComponent<Scriptall>().P1)
            part.GetComponent<MonoBehaviour>().enabled = false;
        LightsOn lamps = Thing(root, "Lamps", "Untagged", typeof(LightsOn)).GetComponent<LightsOn>();
        // Two Light children, handed to LightsOn as GameObjects.
        lamps.light1 = Add(lamps.gameObject, "Light1", typeof(Light));
        lamps.light2 = Add(lamps.gameObject, "Light2", typeof(Light));
        // RisingStar's followplayer starts disabled; once enabled, it looks up the Player-tagged
        // object every frame.
        Thing(root, "RisingStar", "Untagged", typeof(stars), typeof(followplayer)).GetComponent<followplayer>().enabled = false;
        // A second rope, to go from rope to rope.
        Thing(root, "Rope2", "rope", typeof(Rigidbody));
    }

    static void Player(GameObject root, bool car)
    {
        // The "Player" tag is how Program.Contact and followplayer find this object.
        root.tag = "Player";
        root.AddComponent<Rigidbody>();
        root.AddComponent<CapsuleCollider>();
        root.AddComponent<Animator>();
        AudioSource sound = root.AddComponent<AudioSource>();
        // The one AudioSource, with the blank clip "Banana", becomes bananaSound for whichever
        // controller is added.
        sound.clip = Clip("Banana");
        vThirdPersonController controller = root.AddComponent<vThirdPersonController>();
        controller.speed = 4f;
        controller.jumpHeight = 2f;
        // The hand: the eagle holds it, and its collider (tag "col") starts Scriptall's parts.
        GameObject hand = Add(root, "Hand", typeof(handtransform), typeof(Collider));
        // This collider is enabled, so Program.Contact passes it along with the capsule, and the
        // other object gets each contact message twice.
        hand.tag = "col";
        hand.transform.localPosition = new Vector3(0.3f, 1.2f, 0f);
        // "WaterSplash" is one of the blank paths registered above, so the controller gets an
        // empty GameObject here.
        GameObject splash = Resources.Load("WaterSplash") as GameObject;
        if (car)
        {
            // The car flag picks the controller; only the two non-car characters get addjoint.
            MyCarControl control = root.AddComponent<MyCarControl>();
            control.bananaSound = sound;
            control.WaterSplash = splash;
        }
        else
        {
            PlayerController control = root.AddComponent<PlayerController>();
            control.bananaSound = sound;
            control.WaterSplash = splash;
            root.AddComponent<addjoint>();
        }
    }

    /// <summary>
    /// A null tag leaves root's tag as it is. The canvas is added before anything else, so callers
    /// read it back as child 0, and its buttons reach root through SendMessageUpwards.
    /// </summary>
    static SubMenuHandler SubMenu(GameObject root, string tag, params string[] buttons)
    {
        if (tag != null) root.tag = tag;
        SubMenuHandler menu = root.AddComponent<SubMenuHandler>();
        GameObject canvas = Add(root, "Canvas", typeof(Canvas));
        foreach (string button in buttons) Button(canvas, button);
        return menu;
    }

    static void LevelClearMenu(GameObject root)
    {
        // Tagged "LevelClearMenu", with Next, Restart and MainMenu buttons.
        SubMenuHandler menu = SubMenu(root, "LevelClearMenu", "NextButton", "RestartButton", "MainMenuButton");
        GameObject canvas = root.transform.GetChild(0).gameObject;
        menu.BonusCollectedText = Add(canvas, "Bonus", typeof(Text)).GetComponent<Text>();
        // Three star slots, then the three stars; GiveStars hides stars from the last.
        menu.StarsParent = Add(canvas, "Stars");
        // A name starting with "Slot" gets the StarSlot sprite and the rest get StarOn: Slot2
        // shows [StarSlot] and Star2 shows [StarOn].
        foreach (string star in new[] { "Slot1", "Slot2", "Slot3", "Star1", "Star2", "Star3" })
            Picture(menu.StarsParent, star, star.StartsWith("Slot") ? "StarSlot" : "StarOn");
    }

    static void LevelFailedMenu(GameObject root)
    {
        // The failed menu is tagged "GameOverMenu" and has no Next button.
        SubMenuHandler menu = SubMenu(root, "GameOverMenu", "RestartButton", "MainMenuButton");
        GameObject canvas = root.transform.GetChild(0).gameObject;
        menu.BonusCollectedText = Add(canvas, "Bonus", typeof(Text)).GetComponent<Text>();
        // DescriptionObject is an Image child, and the two reason sprites are blank, differing
        // only by name.
        menu.DescriptionObject = Add(canvas, "Reason", typeof(Image));
        menu.LevelFailedDescriptionSprites = new[] { Art("FailReason0"), Art("FailReason1") };
    }
}
