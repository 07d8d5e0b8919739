/*
 * Each time it is enabled, shows the saved count of lives lost in this object's TextMesh, if it
 * has one. At 500 or more it reports an achievement as 100 percent complete.
 */
using UnityEngine;

public class ChangeDidYouKnowText : MonoBehaviour 
{
    private SteamStats steamStats;
    private TextMesh deathsText;
    private int totalDeathsToShowOnMessage;

    void OnEnable ()
    {
        totalDeathsToShowOnMessage = ES2.Load<int>("TotalLifeLost.txt");
        deathsText = GetComponent<TextMesh>();

        if (totalDeathsToShowOnMessage >= 500)
        {
            // Sent on every enable once the count is past the threshold; the result callback
            // ignores the outcome.
            Social.ReportProgress("CggI84ihiU4QAhAG", 100, (bool success) => 
            {
            });
        }

        if (deathsText != null)
        {
            deathsText.text = "TIMES YOU DIED IN RADAR WARFARE: " + totalDeathsToShowOnMessage;
        }
    }
}
