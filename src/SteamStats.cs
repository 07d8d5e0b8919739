using UnityEngine;
using Steamworks;

/// <summary>
/// Sends the endless-mode best score and the total deaths to Steam as stats.
/// </summary>
public class SteamStats : MonoBehaviour
{
	public void StoreSteamStats()
	{
		if (SteamManager.Initialized)
		{
			SteamUserStats.SetStat("BestPointsEndlessMode", ES2.Load<int>("BestPointsEndlessMode.txt"));
			SteamUserStats.SetStat("TotalLifeLost", ES2.Load<int>("TotalLifeLost.txt"));
			SteamUserStats.StoreStats();
		}
	}
}
