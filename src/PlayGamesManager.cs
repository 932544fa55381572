/*
 * Wraps Google Play Games services in a component that survives scene loads. Start configures and
 * activates the platform and tries a sign-in three seconds later. The other methods report
 * achievements and scores or open their UIs. Reporting is skipped while no user is signed in,
 * whereas the Show methods try to authenticate first. The Update methods map a character name or
 * mode index to an achievement key from Constants.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Google Play Games sign-in, achievements and leaderboard. Kept across scene loads; only the first
/// instance stays, later copies are destroyed.
/// </summary>
public class PlayGamesManager : MonoBehaviour
{

    public static PlayGamesManager instance;

    public void Awake()
    {
        // Applied before the singleton check, so a duplicate is also marked to persist, but it is
        // destroyed right after.
        DontDestroyOnLoad(this);
        //this makes both of these script and single reference component available  throughout the game
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .Build();
        // Activate makes Play Games the provider behind Unity's Social API, which is why later
        // calls can go through Social.ReportProgress, ReportScore and ShowLeaderboardUI.
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        // Invoke calls SignIn by its string name, so renaming SignIn would break this delayed call
        // without a compile error.
        Invoke("SignIn", 3f);
    }

    public void SignInCallback(bool success)
    {
        if (success)
        {
            Debug.LogError("Signed in as: " + Social.localUser.userName);
            
        }
        else
        {
            Debug.LogError("Sign-in failed");
        }
    }

    public void SignIn()
    {
        // The second argument is false, so this is not a silent sign-in and the sign-in UI may be
        // shown.
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Sign In 
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
        }
        else
        {
            Debug.LogError("Sign-in failed");
        }
    }
    
    

    /// <summary>
    /// A progress value of 100 unlocks the achievement outright. The callback only logs the result,
    /// and nothing is retried.
    /// </summary>
    public void UnlockAchieevment(string achieve)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Unlock 100% achievement (100% means unlock)
            Social.ReportProgress(achieve, 100, (bool success) => {
                Debug.LogError(" Unlock Achivement Status   " + success);
            });
        }
    }

    /// <summary>
    /// Every score goes to the single leaderboard whose key is Constants.LeaderBoard_Key.
    /// </summary>
    public void UpdateLeaderboardScore(int score)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Update to the leaderboard
            Social.ReportScore(score, Constants.LeaderBoard_Key, (bool success) => {
                Debug.LogError(" Update Leaderboard Status   " + success);
            });
        }
    }

    /// <summary>
    /// When no user is signed in, the achievements UI is opened inside the callback whatever the
    /// sign-in result.
    /// </summary>
    public void ShowAchivements()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Auth done , Show  Achivements
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            // Auth Not Done  ,Sign In and Show Achivements
            Social.localUser.Authenticate(success => {
                PlayGamesPlatform.Instance.ShowAchievementsUI();
            });
        }
    }

    public void ShowLederboard()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Auth done , Show Leaderboard
            Social.ShowLeaderboardUI();
        }
        else
        {
            // Auth Not Done  ,Sign In and Show Leaderboard
            Social.localUser.Authenticate(success => {
                Social.ShowLeaderboardUI();
            });
        }
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public bool IsloggedIn()
    {
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }


    /// <summary>
    /// The name must match one of these four strings exactly, including case and spaces; any other
    /// name unlocks nothing.
    /// </summary>
    public void UpdateCharactoerAchivements(string playerName)
    {
        switch (playerName)
        {
            case "Ashley":
                UnlockAchieevment(Constants.Achievment_Ashley_Unlocked);
                break;
            case "Knight":
                UnlockAchieevment(Constants.Achievment_Knight_Unlocked);
                break;
            case "Kong Chino":
                UnlockAchieevment(Constants.Achievment_Kong_Chino_Unlocked);
                break;
            case "Li Kong":
                UnlockAchieevment(Constants.Achievment_Li_Kong_Unlocked);
                break;
        }
    }


    /// <summary>
    /// Mode 0 has no case and unlocks nothing here; 1 and 2 each unlock their own achievement.
    /// </summary>
    public void UpdateModeAchivements(int mode)
    {
        switch (mode)
        {
            case 1:
                UnlockAchieevment(Constants.Achievment_Super_Mode_Unlocked);
                break;
            case 2:
                UnlockAchieevment(Constants.Achievment_Jungle_Mode_Unlocked);
                break;
        }
    }

    /// <summary>
    /// Indexes 0, 1 and 2 each unlock one achievement; any other value does nothing.
    /// </summary>
    public void UpdateLevelsAchivements(int mode)
    {
        switch (mode)
        {
            case 0:
                UnlockAchieevment(Constants.Achievment_Adventure_Mode_Master);
                break;
            case 1:
                UnlockAchieevment(Constants.Achievment_Super_Mode_King);
                break;
            case 2:
                UnlockAchieevment(Constants.Achievment_Jungle_Mode_Master);
                break;
        }
    }
}
