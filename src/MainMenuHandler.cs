/*
 * Drives the main menu. Start matches the music and sound-effect button sprites to the saved
 * settings and starts menu music if needed. The button handlers toggle those settings, open and
 * close a settings drop-down, open links, and pass Facebook and Play Games actions to those
 * singleton managers. PlayButton replaces this menu with the next one loaded from Resources, and
 * Escape quits the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
    public GameObject musicButton;
    public GameObject sfxButton;
    public GameObject GLoggedOutButton;
    public GameObject FLoggedOutButton;
    public GameObject PrivacyPolicyButton;

    public Sprite musicOffSprite;
    public Sprite musicOnSprite;
    public Sprite sfxOffSprite;
    public Sprite sfxOnSprite;

    public string NextMenu;

    /// <summary>
    /// Copied into Constants on Start, so the Inspector value is what other code reads there.
    /// </summary>
    public int rateUsManagerShowingLevel = 2;

    /// <summary>
    /// Each menu instance starts closed, as its buttons do.
    /// </summary>
    private bool DropDownOpen = false;

    void Start()
    {
        Constants.rateUsManagerShowingLevel = rateUsManagerShowingLevel;
        // Music is started only when no object named Music is found in the scene.
        if (GameObject.Find("Music") == null)
        {
            AudioManager.Instance.playMusic("Music");
        }

        if (PlayerPrefsManager.GetMusicStatus())
        {
            musicButton.GetComponent<Image>().sprite = musicOnSprite;
        }
        else
        {
            musicButton.GetComponent<Image>().sprite = musicOffSprite;
        }

        if (PlayerPrefsManager.GetSfxStatus())
        {
            sfxButton.GetComponent<Image>().sprite = sfxOnSprite;
        }
        else
        {
            sfxButton.GetComponent<Image>().sprite = sfxOffSprite;
        }
    }

    public void PlayButton()
    {
        // Frees assets no longer referenced before the next menu is instantiated.
        Resources.UnloadUnusedAssets();

        AudioManager.Instance.playSFX("PlayButtonSfx");
        Instantiate(Resources.Load("Menu/" + NextMenu));
        Destroy(this.gameObject);
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("http://publisher.example/privacy.html");
    }

    /// <summary>
    /// The saved setting and the sprite are flipped together. UpdateAudioStatus runs before the
    /// click sound, so AudioManager already has the new settings when playSFX is called.
    /// </summary>
    public void MusicButton()
    {
        if (PlayerPrefsManager.GetMusicStatus())
        {
            PlayerPrefsManager.SetMusicStatus(false);
            musicButton.GetComponent<Image>().sprite = musicOffSprite;
        }
       else
        {
            PlayerPrefsManager.SetMusicStatus(true);
            musicButton.GetComponent<Image>().sprite = musicOnSprite;
        }

        AudioManager.Instance.UpdateAudioStatus();
        AudioManager.Instance.playSFX("DefaultButtonSfx");
    }

    public void SfxButton()
    {
        if (PlayerPrefsManager.GetSfxStatus())
        {
            PlayerPrefsManager.SetSfxStatus(false);
            sfxButton.GetComponent<Image>().sprite = sfxOffSprite;
        }
        else
        {
            PlayerPrefsManager.SetSfxStatus(true);
            sfxButton.GetComponent<Image>().sprite = sfxOnSprite;
        }

        AudioManager.Instance.UpdateAudioStatus();
        AudioManager.Instance.playSFX("DefaultButtonSfx");
    }

    /// <summary>
    /// DropDownOpen has to match whether these buttons are active, so they must start hidden.
    /// Closing hides all five. Opening always shows the music, sound and privacy buttons, and shows
    /// each log-out button only while that service reports a signed-in user.
    /// </summary>
    public void SettingDropDownButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");

        if (DropDownOpen)
        {
            musicButton.gameObject.SetActive(false);
            sfxButton.gameObject.SetActive(false);
            GLoggedOutButton.gameObject.SetActive(false);
            FLoggedOutButton.gameObject.SetActive(false);

            PrivacyPolicyButton.gameObject.SetActive(false);

            DropDownOpen = false;
        }
        else
        {
            musicButton.gameObject.SetActive(true);
            sfxButton.gameObject.SetActive(true);

            PrivacyPolicyButton.gameObject.SetActive(true);

            // Sign-in state is checked only when the drop-down opens. A log-out while it is open
            // leaves the buttons as they are until it is reopened.
            if (!PlayGamesManager.instance.IsloggedIn())
            {
                GLoggedOutButton.gameObject.SetActive(false);
            }
            else
            {
                GLoggedOutButton.gameObject.SetActive(true);
            }

            if (!FacebookManager.instance.IsloggedIn())
            {
                FLoggedOutButton.gameObject.SetActive(false);
            }
            else
            {
                FLoggedOutButton.gameObject.SetActive(true);
            }

            DropDownOpen = true;
        }
    }

    public void MoreGames()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Application.OpenURL("market://search?q=pub:Sample+Publisher");
    }

    public void FacebookButton()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        FacebookManager.instance.ShareRequest();
    }

    public void ShowLeaderBoard()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        PlayGamesManager.instance.ShowLederboard();
    }

    public void ShowAchivements()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        PlayGamesManager.instance.ShowAchivements();
    }

    public void FBLogOut()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        FacebookManager.instance.SignOut();
    }

    public void GLogOut()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        PlayGamesManager.instance.SignOut();
    }

    /// <summary>
    /// Polled every frame; Escape is also the key Unity reports for the Android back button.
    /// </summary>
    void Update()
    {
        // Quit the application
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
