/*
 * Covers the game-over screen: choosing a language from the saved setting, the death and
 * best-score texts, stat and achievement reporting, the ad, and the four buttons for sharing,
 * leaderboards, achievements and rating. Most facts create components directly and take one Step.
 * The first fact and the sign-in fact register scenes by build index so the components start as a
 * scene load would start them. The sign-in fact then loads a second scene to see what carries
 * across.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using Steamworks;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameOverTests : Harness
{
    // SteamAchievements is internal to the game assembly.
    static Component SteamAchievements()
    {
        // Created inactive and activated only once the component is attached, so the component's
        // Awake runs on a fully built object.
        GameObject go = Obj("SteamAchievements", false);
        // The type is fetched by name from the assembly that defines Sounds.
        Component c = go.AddComponent(typeof(Sounds).Assembly.GetType("SteamAchievements"));
        go.SetActive(true);
        return c;
    }

    static GameObject Button<T>() where T : MonoBehaviour { return Make<T>(typeof(T).Name).gameObject; }

    [Fact]
    public void GameOverShowsDeathsStoresStatsAndButtonsReachThePlatform()
    {
        PlayerPrefs.SetString("language_prefs", "brazilian");
        ES2.Save(12, "TotalLifeLost.txt");
        ES2.Save(3400, "BestPointsEndlessMode.txt");
        // The ad is made ready with a finished result; the first step is expected to use it up.
        Advertisement.MakeReady("video", ShowResult.Finished);
        List<string> logs = new List<string>();
        // Every log message is collected so that the Portuguese cancellation message from the
        // share press can be found.
        Application.RegisterLogCallback((m, s, t) => logs.Add(m));
        GameObject en = null, pt = null, share = null, boards = null, achievements = null, rate = null;
        TextMesh did = null, voce = null;
        EngineHost.RegisterScene("gameover", 3, () =>
        {
            en = Obj("en", false);
            pt = Obj("pt");
            Make<GameOverLocalization>("Localization", l => { l.gameObjectsInEnglish = new[] { en }; l.gameObjectsInPortuguese = new[] { pt }; });
            Make<GooglePlayServices>("Services");
            SteamAchievements();
            Make<GameOverAds>("Ads");
            Make<SteamStats>("Stats");
            Make<StoreStatsEndlessMode>("Store");
            did = Text("Did");
            did.gameObject.AddComponent<ChangeDidYouKnowText>();
            voce = Text("Voce");
            voce.gameObject.AddComponent<MudeTextoVoceSabia>();
            share = Button<ShareGameover>();
            boards = Button<LeaderboardsGameover>();
            achievements = Button<AchievementsGameover>();
            rate = Button<RateGameover>();
        });
        EngineHost.LoadScene("gameover");
        EngineHost.Step();

        Assert.True(pt.activeSelf);
        Assert.False(en.activeSelf);
        Assert.Equal("TIMES YOU DIED IN RADAR WARFARE: 12", did.text);
        Assert.Equal("SUAS MORTES NO RADAR WARFARE: 12", voce.text);
        Assert.Equal(3400, SteamUserStats.StoredStats["BestPointsEndlessMode"]);
        Assert.Equal(12, SteamUserStats.StoredStats["TotalLifeLost"]);
        Assert.False(Advertisement.IsReady("video"));
        // Twelve deaths is below the 500 threshold, so no deaths achievement is reported.
        Assert.Empty(PlayGamesPlatform.Instance.Reported);

        share.SendMessage("OnMouseDown");
        boards.SendMessage("OnMouseDown");
        achievements.SendMessage("OnMouseDown");
        rate.SendMessage("OnMouseDown");
        // One step lets the four presses take effect. Without sign-in, neither the leaderboard nor
        // the achievements UI opens, yet one press still sets the leaderboards achievement on
        // Steam.
        EngineHost.Step();
        Assert.Contains("Usuário cancelou a operação.", logs);
        // The share press leaves the store page in FB.LastLink, and the rate press opens the
        // store's market address.
        Assert.Equal(new System.Uri("https://play.google.com/store/apps/details?id=com.torrotec.radarwarfare"), Facebook.Unity.FB.LastLink);
        Assert.Equal(0, PlayGamesPlatform.Instance.LeaderboardUIShown);
        Assert.Equal(0, PlayGamesPlatform.Instance.AchievementsUIShown);
        Assert.Equal("market://details?id=com.torrotec.radarwarfare", Application.openedURLs.Last());
        Assert.Equal(new[] { "LEADERBOARDS_ACHIEVEMENT" }, SteamUserStats.Achievements);

        // Sign-in succeeds from here on. A fresh GooglePlayServices and a step are needed before
        // the two buttons open their UIs, once each.
        PlayGamesPlatform.SignInAnswer = true;
        Make<GooglePlayServices>("Services");
        EngineHost.Step();
        boards.SendMessage("OnMouseDown");
        achievements.SendMessage("OnMouseDown");
        Assert.Equal(1, PlayGamesPlatform.Instance.LeaderboardUIShown);
        Assert.Equal(1, PlayGamesPlatform.Instance.AchievementsUIShown);
    }

    [Theory]
    [InlineData(499, 0)]
    [InlineData(500, 2)]
    public void DeathsAchievementIsReportedFromFiveHundredDeaths(int deaths, int reports)
    {
        ES2.Save(deaths, "TotalLifeLost.txt");
        PlayGamesPlatform.Activate();
        Make<ChangeDidYouKnowText>("Did");
        Make<MudeTextoVoceSabia>("Voce");
        // The identifier is compared exactly as given. The two reports expected at 500 deaths
        // match the two text components created, each reporting a value of 100.
        Assert.Equal(reports, PlayGamesPlatform.Instance.Reported.Count(r => r.Key == "CggI84ihiU4QAhAG" && r.Value == 100));
    }

    [Theory]
    [InlineData("english")]
    [InlineData("russian")]
    public void GameOverIsInEnglishUnlessBrazilian(string language)
    {
        // Any language other than "brazilian" shows the English objects, even though en starts
        // hidden and pt starts visible.
        PlayerPrefs.SetString("language_prefs", language);
        GameObject en = Obj("en", false), pt = Obj("pt");
        Make<GameOverLocalization>("Localization", l => { l.gameObjectsInEnglish = new[] { en }; l.gameObjectsInPortuguese = new[] { pt }; });
        EngineHost.Step();
        Assert.True(en.activeSelf);
        Assert.False(pt.activeSelf);
    }

    [Fact]
    public void StatsAreNotStoredWithoutSteam()
    {
        // With Steam not initialised, neither stats script stores anything, even with saved values
        // of 1.
        SteamManager.Initialized = false;
        ES2.Save(1, "TotalLifeLost.txt");
        ES2.Save(1, "BestPointsEndlessMode.txt");
        Make<SteamStats>("Stats");
        Make<StoreStatsEndlessMode>("Store");
        EngineHost.Step();
        Assert.Empty(SteamUserStats.StoredStats);
    }

    [Fact]
    public void SignInIsSavedAndMarkedAchievementsAreSetAndStoredAcrossScenes()
    {
        int stored = 0;
        // Counts every stored-achievement callback raised after this point.
        Callback<UserAchievementStored_t>.Create(p => stored++);
        PlayGamesPlatform.SignInAnswer = true;
        EngineHost.RegisterScene("menu", 1, () => { Make<GooglePlayServices>("Services"); SteamAchievements(); });
        EngineHost.RegisterScene("gameover", 3, () => { });
        EngineHost.LoadScene("menu");
        EngineHost.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("GameServices"));
        Assert.True(Social.localUser.authenticated);

        // The SteamAchievements object is looked up after the gameover scene has loaded, so the
        // fact relies on it outliving the menu scene. Flag 6 maps to WIN_LEVEL_01_ACHIEVEMENT.
        EngineHost.LoadScene("gameover");
        ((Component)Object.FindObjectOfType(typeof(Sounds).Assembly.GetType("SteamAchievements"))).SendMessage("ChangeAchievementsBoolean", 6);
        // Two steps let the flag be set and then stored, which raises the stored callback exactly
        // once.
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(new[] { "WIN_LEVEL_01_ACHIEVEMENT" }, SteamUserStats.Achievements);
        Assert.Equal(1, stored);
    }

    [Fact]
    public void FailedSignInIsSavedAsZero()
    {
        // Starting from 1 shows that a failed sign-in writes 0 rather than leaving the earlier
        // value.
        PlayerPrefs.SetInt("GameServices", 1);
        Make<GooglePlayServices>("Services");
        EngineHost.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("GameServices"));
    }

    [Theory]
    [InlineData(0, "ENDGAME_ACHIEVEMENT")]
    [InlineData(2, "SHIP02_WIN_ACHIEVEMENT")]
    [InlineData(4, "NOHIT_ACHIEVEMENT")]
    [InlineData(5, "NOMISSILES_ACHIEVEMENT")]
    [InlineData(7, "WIN_LEVEL_02_ACHIEVEMENT")]
    public void AchievementFlagsMapToTheirSteamNames(int index, string name)
    {
        // Each flag index goes to a fresh SteamAchievements, and one step later exactly that
        // achievement name is set.
        SteamAchievements().SendMessage("ChangeAchievementsBoolean", index);
        EngineHost.Step();
        Assert.Equal(new[] { name }, SteamUserStats.Achievements);
    }
}
