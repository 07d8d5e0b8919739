/*
 * At Start, finds a SteamStats object in the scene and, if present, has it store stats.
 */
using UnityEngine;

public class StoreStatsEndlessMode : MonoBehaviour 
{
    SteamStats steamStats;
	
	void Start () 
    {
        steamStats = FindObjectOfType(typeof(SteamStats)) as SteamStats;
        
        if (steamStats != null)
        {
            steamStats.StoreSteamStats();
        }
	}
}
