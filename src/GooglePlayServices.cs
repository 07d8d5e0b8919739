/*
 * Activates Google Play Games at Start and signs the local user in.
 */
using UnityEngine;
using GooglePlayGames;

public class GooglePlayServices : MonoBehaviour 
{
    void Start()
    {
        PlayGamesPlatform.Activate();

        // The callback runs when sign-in completes, storing 1 under GameServices on success and 0
        // on failure.
        Social.localUser.Authenticate((bool success) => 
        {
            // handle success or failure
            if (success == true)
            {
                PlayerPrefs.SetInt("GameServices", 1);
            }

            else
            {
                PlayerPrefs.SetInt("GameServices", 0);
            }
        });
    }
}
