// Stand-in for the Facebook SDK (Facebook.Unity). Init starts it at once. Nobody is signed in: there
// is no access token. A share before Init logs the SDK's error and does nothing; after it the link is
// kept in LastLink and the share calls back at once as cancelled. No login, posting or network.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult
    {
    }

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get { return null; } }
    }

    public static class FB
    {
        static FB() { EngineHost.Resetting += () => { IsInitialized = false; LastLink = null; }; }

        public static bool IsLoggedIn { get { return false; } }

        public static bool IsInitialized { get; private set; }

        /// <summary>The link of the last share made after Init.</summary>
        public static Uri LastLink { get; private set; }

        public static void Init() { IsInitialized = true; }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            if (!IsInitialized) { Debug.LogError("Facebook object is not yet loaded.  Did you call FB.Init()?"); return; }
            LastLink = contentURL;
            if (callback != null) callback(new CancelledShare());
        }

        class CancelledShare : IShareResult
        {
            public bool Cancelled { get { return true; } }
            public string Error { get { return null; } }
            public string PostId { get { return null; } }
        }
    }
}
