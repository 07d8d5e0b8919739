// Stand-in for Google Play Games. Activate makes it the active social platform. Sign-in answers
// with SignInAnswer (false unless the host sets it); reported progress, and the UIs asked for while
// a user is signed in, are recorded for a caller to read. No servers and no UI is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // Host call: the answer the next sign-in gets.
        public static bool SignInAnswer { get; set; }

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        static PlayGamesPlatform() { EngineHost.Resetting += () => { SignInAnswer = false; Instance = new PlayGamesPlatform(); }; }

        readonly User user = new User();

        public List<KeyValuePair<string, double>> Reported { get; } = new List<KeyValuePair<string, double>>();
        public int AchievementsUIShown { get; private set; }
        public int LeaderboardUIShown { get; private set; }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reported.Add(new KeyValuePair<string, double>(achievementID, progress));
            if (callback != null) callback(user.authenticated);
        }

        public void ShowAchievementsUI() { if (user.authenticated) AchievementsUIShown++; }

        public void ShowLeaderboardUI() { if (user.authenticated) LeaderboardUIShown++; }

        class User : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = SignInAnswer;
                if (callback != null) callback(authenticated);
            }
        }
    }
}
