// Stand-in for UnityEngine.Social and SocialPlatforms: the calls go to the active platform, which
// Google Play Games' PlayGamesPlatform.Activate sets.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Only named by a using directive; nothing is called on it.</summary>
    public class GameCenterPlatform { }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
