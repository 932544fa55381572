// Stand-in for the Heyzap ads SDK (an ad service, not rebuilt): Fetch makes an ad available, Show
// prints and uses it, IsAvailable tells.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisher_id, int options) { Host.Print("[ads] started"); }
        public static void ShowMediationTestSuite() { Host.Print("[ads] mediation test suite"); }
    }

    public static class HZInterstitialAd
    {
        static bool available;
        static HZInterstitialAd() { Host.Resetting += () => available = false; }
        public static void Fetch() { available = true; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Host.Print("[ads] interstitial shown");
        }
    }

    public static class HZVideoAd
    {
        static bool available;
        static HZVideoAd() { Host.Resetting += () => available = false; }
        public static void Fetch() { available = true; }
        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Host.Print("[ads] video shown");
        }
    }
}
