/*
 * Sets up and runs one level of play. In Awake it records itself as the shared instance and loads
 * the level and player prefabs from Resources, so by Start the player exists and can be found by
 * its Player tag, placed, and given a random background. Start also resets the run state held in
 * the static Constants class, which Update reads each frame to count the level timer down until
 * game over or parking completes. Other scripts reach the public methods through Instance to hide
 * or show the HUD.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their own Start onward; a later GameManager's
    /// Awake replaces it.
    /// </summary>
    public static GameManager Instance;
    GameObject hudMenu;
    GameObject bggreen;
    GameObject bgsnow;
    GameObject bgnight;
    /// <summary>
    /// Holds the last background roll from Start: 1 to 3 in mode 1, or 1 to 2 in mode 3.
    /// </summary>
    int rand;

    Vector3 Max = new Vector3(0f, 0f, 0.25f);
    Vector3 Min = new Vector3(0f, 0f, -0.45f);
    /// <summary>
    /// The level is spawned before the player, and both before any Start runs, so the Player tag
    /// lookups in Start find the instantiated character.
    /// </summary>
    void Awake()
    {
        Instance = this;
        InitializeLevel();
        InitializeCar();
    }

    // Use this for initialization
    void Start()
    {
        AudioManager.Instance.playMusic("Music");
        // Runs before the mode switch, so health and the timer are reset before the player is
        // placed; it needs HealthHearts.Instance already set and Constants.CurrentLevel to index
        // timePerLevel.
        ResetValues();
        // Modes other than 1, 2 and 3 skip placement and backgrounds, leaving the player where its
        // prefab put it.
        switch (Constants.scenetoload)
        {
            case 1:
                SetTractorPosition();
                // All three tagged backgrounds must be in the scene: a missing one makes
                // FindGameObjectWithTag return null, and the SetActive call below then fails.
                bggreen = GameObject.FindGameObjectWithTag("bggreen");
                bgsnow = GameObject.FindGameObjectWithTag("bgsnow");
                bgnight = GameObject.FindGameObjectWithTag("bgnight");
                // All three are hidden first so that exactly one is visible after the roll.
                bggreen.SetActive(false);
                bgsnow.SetActive(false);
                bgnight.SetActive(false);
                // Next(1, 4) excludes its upper bound, so rand is 1, 2 or 3: 1 shows green, 2
                // snow, 3 night.
                rand = new System.Random().Next(1, 4);
                if (rand == 1)
                {
                    bggreen.SetActive(true);
                }
                else if (rand == 2)
                {
                    bgsnow.SetActive(true);
                }
                else if (rand == 3)
                {
                    bgnight.SetActive(true);
                }
                break;
            // Mode 2 places the player from the CurrentLevel1 key and leaves the backgrounds as
            // the scene has them.
            case 2:
                SetTractorPositionhero();
                break;
            case 3:
                // Mode 3 rolls only between the green and snow backgrounds and never looks up the
                // night one.
                bggreen = GameObject.FindGameObjectWithTag("bggreen");
                bgsnow = GameObject.FindGameObjectWithTag("bgsnow");
                bggreen.SetActive(false);
                bgsnow.SetActive(false);
                // Next(1, 3) gives 1 or 2, so each of the two backgrounds shows with even odds.
                rand = new System.Random().Next(1, 3);
                if (rand == 1)
                { bggreen.SetActive(true); }
                else if (rand == 2)
                { bgsnow.SetActive(true); }
                break;
        }

        // The HUD is cached here for HideHudMenu and ShowHudMenu, which fail if they are called
        // before Start has run.
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu").gameObject;
        // Clears both steering flags so no turn held in an earlier scene carries into this run.
        ourinput.left = false;
        ourinput.Right = false;

        // Enables the player's CapsuleCollider, so the player prefab must carry one.
        GameObject.FindGameObjectWithTag("Player").GetComponent<CapsuleCollider>().enabled = true;

        AdsManager.Instance.LoadAllAds();
    }
    /// <summary>
    /// Returns the shared run state to its starting values: 3 health, gear 1, all inputs at 0 and
    /// the level's full time left.
    /// healthStatus gets a new array, so edits from an earlier run are not carried over.
    /// </summary>
    void ResetValues()
    {
        Constants.Score = 0;
        HealthHearts.Instance.resetHealth();
        Constants.totalHealth = 3;
        Constants.triggeranim = false;
        Constants.isParkingComplete = false;
        Constants.isGameOver = false;
        Constants.isGamePause = false;
        Constants.isCameraAnimation = true;
        Constants.isdiving = false;
        Constants.issliding = false;
        Constants.mycol = false;
        Constants.once = false;
        Constants.diveCollider = false;
        Constants.steeringInput = 0;
        Constants.reverseInput = 0;
        Constants.brakeInput = 0;
        Constants.gearInput = 1;
        Constants.accelInput = 0;
        Constants.healthStatus = new int[] { 3, 4, 6, 7 };
        // CurrentLevel must be a valid index into timePerLevel for this lookup to succeed.
        Constants.LevelPlayTime = Constants.timePerLevel[Constants.CurrentLevel];
    }
    // Counts the level's time left down while the level is still running.
    void Update()
    {
        // The timer stops once the run ends by game over or completed parking, so the time left
        // stays readable afterwards. While paused, Time.timeScale is 0, which makes deltaTime 0,
        // so nothing is taken off.
        if (!Constants.isGameOver && !Constants.isParkingComplete)
        {
            // Clamped at zero: with 0.01 s left and a 0.016 s frame, 0.01 - 0.016 = -0.006 becomes
            // 0, so the timer never goes negative.
            Constants.LevelPlayTime = Mathf.Max(0f, Constants.LevelPlayTime - Time.deltaTime);
        }
    }

    /// <summary>
    /// Picks the player prefab path from the flags in order, and the first true one wins. With
    /// mode-specific selection, mode 2 and character 3 load "Character/player23". Otherwise a
    /// selected character is loaded by name. The default loads "Character/player0" plus the
    /// character, so character 1 gives "Character/player01".
    /// </summary>
    void InitializeCar()
    {
        if (Constants.modeSpecificCharacterSelection)
        {
            Instantiate(Resources.Load("Character/player" + Constants.CurrentMode + Constants.CurrentCharacter));
        }
        else if (Constants.ModeSelectedCharacters)
        {
            Instantiate(Resources.Load("Character/" + Constants.modeSelectedCharacterName));

        }
        else
        {
            Instantiate(Resources.Load("Character/player0" + Constants.CurrentCharacter));
        }
    }

    /// <summary>
    /// Builds the level path from mode and level: mode 1, level 5 gives "Levels1/Level05". The "0"
    /// is always added, so level 12 gives "Levels1/Level012".
    /// </summary>
    void InitializeLevel()
    {
        // Logs the path being loaded at error level, so it shows in the console even when lower
        // log levels are filtered out.
        Debug.LogError("Levels" + Constants.CurrentMode.ToString() + "/Level0" + Constants.CurrentLevel.ToString());
        Instantiate(Resources.Load("Levels" + Constants.CurrentMode.ToString() + "/Level0" + Constants.CurrentLevel.ToString()));
    }

    /// <summary>
    /// Places and turns the player for mode 1 by the level stored under the CurrentLevel key, which
    /// defaults to 0. Levels 1 to 15 share one start point, except level 6, which sits 3 units
    /// lower. Levels 16 to 20 use a second point, and any other value leaves the player where it
    /// spawned. Every case faces the player 90 degrees about y.
    /// </summary>
    void SetTractorPosition()
    {
        switch (PlayerPrefs.GetInt("CurrentLevel", 0))// intlevel
        {
            case 1:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 2:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 3:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 4:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 5:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 6:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 7:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 8:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 9:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 10:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 11:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 12:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 13:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 14:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 15:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 16:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 17:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 18:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 19:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 20:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
        }
    }

    /// <summary>
    /// Works like SetTractorPosition for mode 2, keyed on CurrentLevel1: levels 1 to 17 start at a
    /// y of -7.73, except level 9 at -4.22, and levels 18 to 20 use the second point.
    /// </summary>
    void SetTractorPositionhero()
    {
        switch (PlayerPrefs.GetInt("CurrentLevel1", 0))// intlevel
        {
            case 1:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 2:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 3:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 4:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 5:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 6:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 7:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 8:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 9:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -4.22f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 10:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 11:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 12:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 13:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 14:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 15:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 16:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 17:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(-37.01f, -7.73f, 8f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 18:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 19:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
            case 20:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0.02731514f, 2f, 0f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;
        }
    }

    /// <summary>
    /// Opens the rate-us menu while RateUsStatus is still 0, on even levels only: level 4 shows it,
    /// level 5 does not, and the default 0 counts as even.
    /// </summary>
    void CheckForRateUs()
    {
        if (PlayerPrefs.GetInt("RateUsStatus", 0) == 0 && PlayerPrefs.GetInt("CurrentLevel", 0) % 2 == 0)
        {
            Instantiate(Resources.Load("Menu/RateUsMenu"));
        }
    }

    /// <summary>
    /// Both toggles check the current state first, so repeated calls change nothing.
    /// </summary>
    public void HideHudMenu()
    {
        if (hudMenu.activeSelf)
        {
            hudMenu.SetActive(false);
        }
    }
    public void ShowHudMenu()
    {
        if (!hudMenu.activeSelf)
        {
            hudMenu.SetActive(true);
        }
    }

    void InstanstiateDescriptionPopup()
    {
        Instantiate(Resources.Load("Description"));
    }
    /// <summary>
    /// Sent by PlayerController's Player1 and Player2 pickups: the current player is replaced, at
    /// its pose, by the player prefab of that number.
    /// </summary>
    void SwapPlayer(int number)
    {
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // The new player is spawned at the old pose before the old one is destroyed. Destroy takes
        // effect at the end of the frame, so until then two Player-tagged objects exist and a tag
        // lookup may return either one.
        Instantiate(Resources.Load("Character/player0" + number), player.position, player.rotation);
        Destroy(player.gameObject);
    }

    /// <summary>
    /// Hands the game-over handling to the PlayerController instance.
    /// </summary>
    void MyCarGameOver()
    {
        PlayerController.Instance.GameOver();
    }
}
