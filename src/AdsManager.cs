/*
 * Wraps the Heyzap ad SDK in a component that survives scene loads and can be reached through
 * Instance. The SDK is started once in Start. The Load methods fetch ads and the Show methods
 * display them, so a fetch has to come before the matching show.
 */
using UnityEngine;
using Heyzap;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    private string _androidApiKey = "YOUR_ANDROID_API_KEY";

    void Awake()
    {
        // Instance is set on every Awake, so the most recently awakened copy is the one Instance
        // points to.
        Instance = this;
    }

    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);

    }

    void HideBanner()
    {
    }

    public void LoadInstertitialsAds()
    {
        HZInterstitialAd.Fetch();
    }

    public void ShowInstertitialsAds()
    {
        HZInterstitialAd.Show();
    }

    public void LoadVideoAds()
    {
        HZVideoAd.Fetch();
    }

    public void ShowVideoAds()
    {
        // When no video is ready, an interstitial is shown instead.
        if(HZVideoAd.IsAvailable())
        HZVideoAd.Show();
        else
            HZInterstitialAd.Show();
    }

    public void LoadAllAds()
    {
        HZVideoAd.Fetch();
        HZInterstitialAd.Fetch();
    }

    public void ShowAdsPanel()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HeyzapAds.ShowMediationTestSuite();
    }
}
