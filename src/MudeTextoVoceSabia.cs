/*
 * Each time it is enabled, loads the saved total of lives lost that LifeController increments.
 * Once that total reaches 500, it reports full progress on an achievement. It then writes the
 * total, after a fixed prefix, into this object's TextMesh if there is one.
 */
using UnityEngine;

public class MudeTextoVoceSabia : MonoBehaviour
{
    private SteamStats steamStats;
    private TextMesh deathsText;
    private MeshRenderer meshRenderer;
    private int totalDeathsToShowOnMessage = 0;

    private void OnEnable()
    {
        totalDeathsToShowOnMessage = ES2.Load<int>("TotalLifeLost.txt");
        deathsText = GetComponent<TextMesh>();
        meshRenderer = GetComponent<MeshRenderer>();

        if (totalDeathsToShowOnMessage >= 500)
        {
            Social.ReportProgress("CggI84ihiU4QAhAG", 100.0f, (success) => { });
        }

        if(deathsText != null)
        {
            deathsText.text = "SUAS MORTES NO RADAR WARFARE: " + totalDeathsToShowOnMessage;
        }
    }
}
