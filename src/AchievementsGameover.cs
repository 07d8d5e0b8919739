/*
 * Opens the platform's achievements screen when this object's collider is clicked.
 */
using UnityEngine;

public class AchievementsGameover : MonoBehaviour {

    private void OnMouseDown()
    {
        Social.ShowAchievementsUI();
    }
}
