/*
 * Runs the level-clear, game-over, pause and rate-us pop-ups from one component. Start branches on
 * the object's tag to play a sound and grant rewards: on level clear it may unlock the next level,
 * adds a bonus, credits the score and saves a star rating; on game over it shows the failure
 * sprite and credits the score. The button handlers each restore Time.timeScale to 1 and destroy
 * the menu; Restart, Main Menu and Next also show a video ad and spawn the Menu/Loading prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SubMenuHandler : MonoBehaviour 
{
    public GameObject DescriptionObject;
    public Text BonusCollectedText;
    [Header("for Level Clear Menu Only")]
    public Sprite[] LevelClearDescriptionSprites;
    public GameObject StarsParent;
    [Header("for Level Fail Menu Only")]
    public Sprite[] LevelFailedDescriptionSprites;
    [Header("for Rate Us Menu Only")]
    public GameObject rateUSStarParent;

    void Awake()
    {
        // Child 0 must carry a Canvas; it is given the scene's main camera so the menu renders
        // against it.
        transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
    }
    void Start()
    {
        Time.timeScale = 1;
        GameManager.Instance.HideHudMenu();
        if (transform.tag == "LevelClearMenu")
        {
            AudioManager.Instance.playSFX("LevelClearSfx");
            // Progress advances only when the cleared level is the furthest unlocked one, so
            // replaying an earlier level grants no new unlock.
            if (PlayerPrefsManager.GetUnlockLevels() == Constants.CurrentLevel)
            {
                PlayerPrefsManager.incrementUnlockLevel();
                UpdateGameProgress();
            }
            // A flat 500 is added before display and crediting, e.g. a score of 1200 shows and
            // credits 1700$.
            Constants.Score += 500;
            BonusCollectedText.text = "Bonus Collected: " + Constants.Score + "$";
            PlayerPrefsManager.AddCredit(Constants.Score);
            GiveStars();
        }
        else if (transform.tag == "GameOverMenu")
        {
            AudioManager.Instance.playSFX("LevelFailedSfx");
            Image descriptionImage = DescriptionObject.GetComponent<Image>();
            // gameOverReason indexes the sprite array and must stay within its bounds.
            descriptionImage.sprite = LevelFailedDescriptionSprites[Constants.gameOverReason];
            descriptionImage.SetNativeSize();
            BonusCollectedText.text = "Bonus Collected: " + Constants.Score + "$";
            PlayerPrefsManager.AddCredit(Constants.Score);
        }
    }
    void GiveStars()
    {
        float percentage = 0;
        int LevelID = PlayerPrefsManager.CurrentLevel;
        // Example with a 60-unit limit: 45 gives 75 and three stars, 33 gives 55 and two, and 30
        // gives exactly 50, which is not above 50, so one star.
        percentage = (Constants.LevelPlayTime / Constants.timePerLevel[LevelID]) * 100;
        if (percentage > 60)
        {
            Constants.starsPerLevel[LevelID] = 3;
        }
        else if (percentage > 50)
        {
            Constants.starsPerLevel[LevelID] = 2;
            // Two stars hide child 5; one star hides children 4 and 5.
            StarsParent.transform.GetChild(5).gameObject.SetActive(false);
        }
        else
        {
            Constants.starsPerLevel[LevelID] = 1;
            StarsParent.transform.GetChild(4).gameObject.SetActive(false);
            StarsParent.transform.GetChild(5).gameObject.SetActive(false);
        }
        PlayerPrefsManager.SetLevelStars(Constants.starsPerLevel[LevelID]);
    }

    public void RestartButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Constants.isGamePause = false;
        Time.timeScale = 1;
        // Unlike MainMenuButton, Constants.scenetoload is left unchanged here.
        AdsManager.Instance.ShowVideoAds();
        Instantiate(Resources.Load("Menu/Loading"));
        Destroy(gameObject);
    }

    public void MainMenuButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Constants.isGamePause = false;
        Time.timeScale = 1;
        Constants.scenetoload = 0;
        AdsManager.Instance.ShowVideoAds();
        Instantiate(Resources.Load("Menu/Loading"));
        Destroy(gameObject);
    }

    public void NextButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Time.timeScale = 1;
        // Both level counters are advanced by one.
        PlayerPrefsManager.CurrentLevel += 1;
        Constants.CurrentLevel += 1;
        Resources.UnloadUnusedAssets();
        AdsManager.Instance.ShowVideoAds();
        Instantiate(Resources.Load("Menu/Loading"));
        Destroy(gameObject);
    }
	public void Like()
	{
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Time.timeScale = 1;
        Application.OpenURL("market://details?id=com.example.stuntgame");
		GameManager.Instance.ShowHudMenu ();
		PlayerPrefsManager.SetRateUsStatus (true);
		rateUSStarParent.SetActive (true);
		// The 0.1 s delay keeps the menu alive briefly after the store page is opened.
		Destroy (gameObject, 0.1f);
	}
	public void DisLike()
	{

        AudioManager.Instance.playSFX("DefaultButtonSfx");
        PlayerPrefsManager.SetRateUsStatus (true);
        Time.timeScale = 1;
        GameManager.Instance.ShowHudMenu ();
        Destroy(gameObject);
	}
	public void ResumeButton()
	{
        AudioManager.Instance.playSFX("PlayButtonSfx");
        Constants.isGamePause = false;
		Time.timeScale = 1;
		GameManager.Instance.ShowHudMenu();
		Destroy(gameObject);
	}

    void UpdateGameProgress()
    {
        // Example: with 20 levels each first clear adds 5, and progress 10 posts 20000 to the
        // leaderboard.
        PlayerPrefsManager.GameProgress += (100 / Constants.totalLevelsInGame);
        PlayGamesManager.instance.UpdateLeaderboardScore(PlayerPrefsManager.GameProgress * 2000);
        // Level achievements are only reported once more than 7 levels are unlocked.
        if(PlayerPrefsManager.GetUnlockLevels() > 7)
        {
            PlayGamesManager.instance.UpdateLevelsAchivements(Constants.CurrentMode);
        }
    }

    public void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }
}
