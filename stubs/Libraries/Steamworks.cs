// Stand-in for Steamworks.NET and its SteamManager: a local Steam client that is running. It keeps
// the achievements set and the stats stored, for a caller to read back, and calls the
// UserAchievementStored_t callbacks when stats are stored. No servers, overlay or other calls.
using System.Collections.Generic;

public static class SteamManager
{
    // Host call: false plays a machine without Steam.
    public static bool Initialized { get; set; } = true;

    static SteamManager() { UnityEngine.EngineHost.Resetting += () => Initialized = true; }
}

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value) { m_AppId = value; }
    }

    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(AppId_t appId) { m_GameID = appId.m_AppId; }

        public static explicit operator ulong(CGameID id) { return id.m_GameID; }
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
    }

    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

        static Callback() { UnityEngine.EngineHost.Resetting += handlers.Clear; }

        public static Callback<T> Create(DispatchDelegate func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }

        internal static void Dispatch(T param)
        {
            foreach (DispatchDelegate h in handlers.ToArray()) h(param);
        }
    }

    public static class SteamUtils
    {
        // The stand-in's own app id.
        public static AppId_t GetAppID() { return new AppId_t(1); }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achievements = new HashSet<string>();
        static int unsent;
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        static readonly Dictionary<string, int> stored = new Dictionary<string, int>();

        static SteamUserStats()
        {
            UnityEngine.EngineHost.Resetting += () => { achievements.Clear(); stats.Clear(); stored.Clear(); unsent = 0; };
        }

        public static IReadOnlyCollection<string> Achievements { get { return achievements; } }
        public static IReadOnlyDictionary<string, int> StoredStats { get { return stored; } }

        public static bool RequestCurrentStats() { return SteamManager.Initialized; }

        /// <summary>
        /// Takes effect at once, with no finished RequestCurrentStats needed, whereas Steam refuses
        /// SetAchievement until the current stats have been received.
        /// </summary>
        public static bool SetAchievement(string name)
        {
            if (!SteamManager.Initialized) return false;
            if (achievements.Add(name)) unsent++;
            return true;
        }

        public static bool SetStat(string name, int value)
        {
            if (!SteamManager.Initialized) return false;
            stats[name] = value;
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamManager.Initialized) return false;
            foreach (KeyValuePair<string, int> s in stats) stored[s.Key] = s.Value;
            int count = unsent;
            unsent = 0;
            ulong game = (ulong)new CGameID(SteamUtils.GetAppID());
            for (int i = 0; i < count; i++)
                Callback<UserAchievementStored_t>.Dispatch(new UserAchievementStored_t { m_nGameID = game });
            return true;
        }
    }
}
