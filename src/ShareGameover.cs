/*
 * When the object is clicked, shares a store link with a fixed title and message through the
 * Facebook SDK. It then logs whether the share was cancelled or failed, or was posted.
 */
using UnityEngine;
using Facebook.Unity;

public class ShareGameover : MonoBehaviour {

    public TextMesh text;

    // The SDK refuses every call until it is initialised.
    void Awake ()
    {
        if (!FB.IsInitialized)
        {
            FB.Init ();
        }
    }

    void OnMouseDown ()
    {
        Share ();
    }


    /// <summary>
    /// Login callback that only logs a message when no user ends up logged in.
    /// </summary>
    void OnLogIn(ILoginResult result) 
    {
        if (FB.IsLoggedIn) 
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;		
        } else
        {
            Debug.Log ("Canceled login.");			
        }	
    }

    void Share() 
    {
        FB.ShareLink(
            new System.Uri("https://play.google.com/store/apps/details?id=com.torrotec.radarwarfare"),
            "Radar Warfare",
            "I'm playing Radar Warfare!",
            null,
            OnShare);
    }

    void OnShare(IShareResult result)
    {
        // A cancel and an error log the same message. A result with neither and no PostId logs
        // nothing.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log ("Usuário cancelou a operação.");
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            Debug.Log ("Usuário publicou com sucesso!");
        }
    }
}
