// Stand-in for Google Play Games (a sign-in service, not rebuilt): Activate makes it Social.Active;
// Authenticate signs the local user in and calls back; achievements and scores are printed, with
// success only while signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        static PlayGamesPlatform() { Host.Resetting += () => { instance = null; Social.Active = null; }; }

        readonly LocalUser user = new LocalUser();

        /// <summary>
        /// The configuration is ignored here, and the new instance starts signed out.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }
        /// <summary>
        /// The silent flag is ignored here and sign-in always succeeds, calling back true before
        /// Authenticate returns; the real Play Games service can fail and answers asynchronously.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent) { user.Authenticate(callback); }
        public bool IsAuthenticated() { return user.authenticated; }
        public void ShowAchievementsUI() { Host.Print("[play games] achievements screen"); }
        public void ShowLeaderboardUI() { Host.Print("[play games] leaderboard screen"); }

        public void SignOut()
        {
            user.authenticated = false;
            Host.Print("[play games] signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                Host.Print("[play games] achievement " + achievementID);
            }
            callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                Host.Print("[play games] score " + score + " on " + board);
            }
            callback(user.authenticated);
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return "Player"; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Host.Print("[play games] signed in");
                callback(true);
            }
        }
    }
}
