// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): Init succeeds and calls back;
// login and share open the SDK's screen, which covers the game until the next frame, then call back
// (login logs the user in; a share has no error and no post id); LogOut logs out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    class Result : ILoginResult, IShareResult
    {
        public string Error { get { return null; } }
        public bool Cancelled { get { return false; } }
        public string PostId { get { return null; } }
    }

    public static class FB
    {
        static HideUnityDelegate hideUnity;
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        static FB() { Host.Resetting += () => { IsInitialized = IsLoggedIn = false; hideUnity = null; }; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            hideUnity = onHideUnity;
            IsInitialized = true;
            Host.Print("[facebook] sdk started");
            onInitComplete();
        }

        public static void ActivateApp() { Host.Print("[facebook] app activated"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Screen("login", () => { IsLoggedIn = true; callback(new Result()); });
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Screen("share " + contentURL, () => callback?.Invoke(new Result()));
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            Host.Print("[facebook] logged out");
        }

        static void Screen(string what, Action done)
        {
            Host.Print("[facebook] " + what);
            hideUnity?.Invoke(false);
            Host.NextFrame(() => { hideUnity?.Invoke(true); done(); });
        }
    }
}
