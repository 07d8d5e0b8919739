// Stand-in for the Facebook SDK (Facebook.Unity). Nobody is signed in: there is no access token
// and a share calls back at once as cancelled. No login, posting or network.
using System;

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
        public static bool IsLoggedIn { get { return false; } }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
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
