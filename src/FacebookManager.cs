using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using System;


/// <summary>
/// Facebook login, sharing and the one-time share bonus. Kept across scene loads; only the first
/// instance stays, later copies are destroyed.
/// </summary>
public class FacebookManager : MonoBehaviour
{

    public static FacebookManager instance;
   

    void Awake()
    {
        DontDestroyOnLoad(this);

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.LogError("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // Pauses the game while the SDK's own UI covers it and resumes when the game is shown
        // again.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    
    void Start()
    {
    }

    public void ShareRequest()
    {
        if (FB.IsLoggedIn)
        {
            // Shares this app's Play Store page, built from the application identifier.
            FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id="+Application.identifier), "Stuntman Water Run", "World Best Water Game", callback: ShareCallback);
        }
        else
        {
            // When not signed in, logs in first; AuthCallback retries the share once login
            // succeeds.
            Login();
        }
    }

    void Login()
    {
        List<string> perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            ShareRequest();
        }
        else
        {
            Debug.LogError("User cancelled login");
        }
    }

    

    void ShareCallback(IShareResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.LogError("ShareLink Error: " + result.Error);
        }
        else
        {
            if (!String.IsNullOrEmpty(result.PostId))
            {
                // Print post identifier of the shared content
                Debug.LogError(result.PostId);
            }
            // Share succeeded, with or without postID
            if (PlayerPrefsManager.FacebookShareDone)
            {
                PlayerPrefsManager.AddCredit(2000);
                InfoPopup.instance.ShowMessage("Bonus of 2000$ Recieved", 1f, 0.3f);
                PlayerPrefsManager.FacebookShareDone = false;
            }
        }
    }

    public bool IsloggedIn()
    {
        return FB.IsLoggedIn;
    }

    public void SignOut()
    {
        FB.LogOut();
    }
}
