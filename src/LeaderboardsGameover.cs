using UnityEngine;

public class LeaderboardsGameover : MonoBehaviour {

    /// <summary>
    /// Marks the leaderboards achievement (8), then opens the platform leaderboard screen.
    /// </summary>
    private void OnMouseDown()
    {
        SteamAchievements steamAchievements = FindObjectOfType(typeof(SteamAchievements)) as SteamAchievements;

        if (steamAchievements != null)
        {
            steamAchievements.ChangeAchievementsBoolean(8);
        }

        Social.ShowLeaderboardUI();
    }
}
