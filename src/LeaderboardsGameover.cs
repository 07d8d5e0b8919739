using UnityEngine;

public class LeaderboardsGameover : MonoBehaviour {

    /// <summary>
    /// Opens the platform leaderboard screen.
    /// </summary>
    private void OnMouseDown()
    {
        Social.ShowLeaderboardUI();
    }
}
