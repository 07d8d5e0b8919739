using UnityEngine;
using Steamworks;

/// <summary>
/// Kept across scenes. Other code marks an achievement unlockable by index, and Update unlocks it
/// and stores stats.
/// </summary>
class SteamAchievements : MonoBehaviour
{
	private enum Achievement : int
	{
		WIN_LEVEL_01_ACHIEVEMENT,
		WIN_LEVEL_02_ACHIEVEMENT,
		ENDGAME_ACHIEVEMENT,
		SHIP01_WIN_ACHIEVEMENT,
		SHIP02_WIN_ACHIEVEMENT,
		SHIP03_WIN_ACHIEVEMENT,
		NOHIT_ACHIEVEMENT,
		NOMISSILES_ACHIEVEMENT,
		LEADERBOARDS_ACHIEVEMENT,
	};

	/// <summary>
	/// Each enum name is sent as the Steam API name, so names must match the app's configured
	/// achievements.
	/// </summary>
	private Achievement_t[] m_Achievements = new Achievement_t[] {
		new Achievement_t(Achievement.WIN_LEVEL_01_ACHIEVEMENT, "Soldier", ""),
		new Achievement_t(Achievement.WIN_LEVEL_02_ACHIEVEMENT, "Commander", ""),
		new Achievement_t(Achievement.ENDGAME_ACHIEVEMENT, "Savior", ""),
		new Achievement_t(Achievement.SHIP01_WIN_ACHIEVEMENT, "Ancient Tech", ""),
		new Achievement_t(Achievement.SHIP02_WIN_ACHIEVEMENT, "Modern Tech", ""),
		new Achievement_t(Achievement.SHIP03_WIN_ACHIEVEMENT, "Future Tech", ""),
		new Achievement_t(Achievement.NOHIT_ACHIEVEMENT, "Can't Touch This", ""),
		new Achievement_t(Achievement.NOMISSILES_ACHIEVEMENT, "Missiles? Which Missiles?", ""),
		new Achievement_t(Achievement.LEADERBOARDS_ACHIEVEMENT, "Competitive", ""),
	};

	// Criar um bool para cada achievement
	private bool[] isAchievementUnlockable = new bool[9];

	private CGameID m_GameID;

	private bool m_bRequestedStats;
	private bool m_bStoreStats;

	protected Callback<UserAchievementStored_t> m_UserAchievementStored;


	void Start()
	{
		DontDestroyOnLoad (this.gameObject);
	}

	void OnEnable()
	{
		// Without Steam at enable time, no callback is registered and m_GameID keeps its default
		// value.
		if (!SteamManager.Initialized)
			return;

		m_GameID = new CGameID(SteamUtils.GetAppID());

		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

		m_bRequestedStats = false;
	}

	void Update()
	{
		if (!SteamManager.Initialized)
			return;

		// Stays false until RequestCurrentStats succeeds, so the request is retried every frame.
		if (!m_bRequestedStats)
		{
			// Is Steam Loaded? if no, can't get stats, done
			if (!SteamManager.Initialized)
			{
				m_bRequestedStats = true;
				return;
			}

			// If yes, request our stats
			bool bSuccess = SteamUserStats.RequestCurrentStats();

			// This function should only return false if we weren't logged in, and we already checked that.
			// But handle it being false again anyway, just ask again later.
			m_bRequestedStats = bSuccess;
		}

		// Flag indices differ from enum order: 0 end game, 1–3 ships, 4 no hit, 5 no missiles, 6–7
		// levels, 8 leaderboards.
		foreach (Achievement_t ach in m_Achievements)
		{
			// m_bAchieved lives only in memory and starts false each run, so each achievement is
			// set at most once per run.
			if (ach.m_bAchieved)
				continue;

			switch (ach.m_eAchievementID)
			{
			case Achievement.ENDGAME_ACHIEVEMENT:
				if (isAchievementUnlockable[0] == true)
				{
					UnlockAchievement(ach);	
				}
				break;
			case Achievement.SHIP01_WIN_ACHIEVEMENT:
				if (isAchievementUnlockable[1] == true)
				{
					UnlockAchievement(ach);	
				}
				break;
			case Achievement.SHIP02_WIN_ACHIEVEMENT:
				if (isAchievementUnlockable[2] == true)
				{
					UnlockAchievement(ach);					
				}
				break;
			case Achievement.SHIP03_WIN_ACHIEVEMENT:
				if(isAchievementUnlockable[3] == true)
				{
					UnlockAchievement(ach);	
				}
				break;
			case Achievement.NOHIT_ACHIEVEMENT:
				if (isAchievementUnlockable[4] == true)
				{
					UnlockAchievement(ach);
				}
				break;
			case Achievement.NOMISSILES_ACHIEVEMENT:
				if (isAchievementUnlockable[5] == true)
				{
					UnlockAchievement(ach);
				}
				break;
			case Achievement.WIN_LEVEL_01_ACHIEVEMENT:
				if (isAchievementUnlockable[6] == true)
				{
					UnlockAchievement(ach);
				}
				break;
			case Achievement.WIN_LEVEL_02_ACHIEVEMENT:
				if (isAchievementUnlockable[7] == true)
				{
					UnlockAchievement(ach);
				}
				break;
			case Achievement.LEADERBOARDS_ACHIEVEMENT:
				if (isAchievementUnlockable[8] == true)
				{
					UnlockAchievement(ach);
				}
				break;
			}
		}

		// One StoreStats call covers every achievement set this frame; on failure it is retried
		// next frame.
		if (m_bStoreStats == true)
		{
			// already set any achievements in UnlockAchievement

			// set stats
			bool success = SteamUserStats.StoreStats();

			// If this failed, we never sent anything to the server, try
			// again later.
			m_bStoreStats = !success;
		}
	}
		
	//-----------------------------------------------------------------------------
	// Purpose: Accessors for achievements list
	//-----------------------------------------------------------------------------
	public void ChangeAchievementsBoolean(int i)
	{
		// i must be 0–8, or an IndexOutOfRangeException is thrown. The flag is never cleared.
		isAchievementUnlockable[i] = true;
	}
	private void UnlockAchievement(Achievement_t achievement)
	{
		// Marked first so the Update loop skips this achievement from then on.
		achievement.m_bAchieved = true;

		// mark it down
		SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

		// Store stats end of frame
		m_bStoreStats = true;
	}
		
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{

		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Achievement struct
	//-----------------------------------------------------------------------------
	private class Achievement_t
	{
		public Achievement m_eAchievementID;
		public string m_strName;
		public string m_strDescription;
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
		/// </summary>
		/// <param name="achievement">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
		/// <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
		/// <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
		public Achievement_t(Achievement achievementID, string name, string desc)
		{
			m_eAchievementID = achievementID;
			m_strName = name;
			m_strDescription = desc;
			m_bAchieved = false;
		}
	}
}
