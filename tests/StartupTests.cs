using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests : Harness
{
    [Fact]
    public void SplashSeedsSavesAndSettingsThenLoadsMenu()
    {
        EngineHost.RegisterScene("splash", 0, () =>
        {
            GameObject splash = new GameObject("Splash");
            splash.AddComponent<SplashscreenControllerAndAnimation>();
            var s = splash.GetComponent<SplashscreenControllerAndAnimation>();
            s.companyLogo = Obj("logo", false);
            s.companyName = Obj("name", false);
            s.transition = Obj("transition");
            s.cache = Obj("cache", false);
            s.waitForSecondsAmount = 0.3f;
            s.logoResizeAmount = 0.8f;
        });
        EngineHost.RegisterScene("menu", 1, () => { });
        EngineHost.LoadScene("splash");

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 10));
        Assert.InRange(Time.time, 6.5f, 7f);
        Assert.False(Cursor.visible);
        Assert.Equal(1, ES2.Load<int>("CurrentDifficultyLevel.txt"));
        Assert.Equal(0, ES2.Load<int>("TotalLifeLost.txt"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefs_SoundFx"));
    }
}
