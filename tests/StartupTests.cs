/*
 * Checks the startup scripts that run before the menu. These are the splash controller that seeds
 * save files and player settings, the simpler splash that opens the main scene, the loading radar,
 * typing and font cache effects, and the controller hint that waits for any key. Each test builds
 * its objects with Make and Obj, advances the engine by steps or seconds, and then asserts on the
 * resulting state, the timing and the loaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests : Harness
{
    /// <summary>
    /// Every save file the splash seeds, named without the .txt suffix that the tests add when
    /// loading.
    /// </summary>
    static readonly string[] Saves = { "CurrentDifficultyLevel", "ShipModel2_wasUnLocked", "ShipModel3_wasUnLocked", "HasEndedTheGame",
        "Ship01PowerShow", "Ship02PowerShow", "Ship03PowerShow", "BestPoints", "BestPointsEndlessMode",
        "UnlockedSecondShipThroughAds", "UnlockedThirdShipThroughAds", "TotalLifeLost" };

    static SplashscreenControllerAndAnimation Splash()
    {
        return Make<SplashscreenControllerAndAnimation>("Splash", s =>
        {
            s.companyLogo = Obj("logo", false);
            s.companyName = Obj("name", false);
            s.transition = Obj("transition");
            s.cache = Obj("cache", false);
            s.waitForSecondsAmount = 0.3f;
            s.logoResizeAmount = 0.8f;
        });
    }

    [Fact]
    public void SplashSeedsSavesAndSettingsThenLoadsMenu()
    {
        Cursor.visible = true;
        // The test starts with the time scale at zero and the cursor visible. The asserts then
        // show that the splash hides the cursor and still reaches the menu within ten seconds.
        Time.timeScale = 0;
        EngineHost.RegisterScene("menu", 1, () => { });
        var s = Splash();

        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 10));
        // The menu must load between 6.5 and 7 seconds in. By then the logo is scaled to 0.6 and
        // the name to 0.75, and every save is seeded to 0 except the difficulty, which starts at
        // 1.
        Assert.InRange(Time.time, 6.5f, 7f);
        Assert.False(Cursor.visible);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0.6f, s.companyLogo.transform.localScale.y, 3);
        Assert.Equal(0.75f, s.companyName.transform.localScale.y, 3);
        Assert.True(s.cache.activeSelf);
        Assert.Equal(Saves.Select(f => f == "CurrentDifficultyLevel" ? 1 : 0), Saves.Select(f => ES2.Load<int>(f + ".txt")));
        foreach (string key in new[] { "isFirstGame", "PlayerPrefs_AutoAttack", "PlayerPrefs_Music", "PlayerPrefs_SoundFx" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void SplashSeedsOnlyMissingSavesAndFirstGameOnce()
    {
        // Every save except BestPoints already holds 5 and must keep it. BestPoints.txt is
        // expected to take the 7 from the bestPoints preference.
        foreach (string f in Saves) if (f != "BestPoints") ES2.Save(5, f + ".txt");
        PlayerPrefs.SetInt("bestPoints", 7);
        PlayerPrefs.SetInt("isFirstGame", 1);
        // Because isFirstGame is already 1, the music setting of 0 must survive, while
        // MenuAreaTransition is reset to 0 regardless.
        PlayerPrefs.SetInt("PlayerPrefs_Music", 0);
        PlayerPrefs.SetInt("MenuAreaTransition", 2);
        Splash();
        EngineHost.Step();

        Assert.Equal(Saves.Select(f => f == "BestPoints" ? 7 : 5), Saves.Select(f => ES2.Load<int>(f + ".txt")));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerPrefs_Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("MenuAreaTransition"));
    }

    [Fact]
    public void SplashBehaviorShowsSplashThenLoadsMain()
    {
        GameObject splash = Obj("splash", false);
        Make<splashBehavior>("s", b => b.splash = splash);
        EngineHost.Step();
        Assert.True(splash.activeSelf);
        // The splash appears after one step. Main must then load about 3 seconds in, with the
        // splash hidden again.
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "main", 4));
        Assert.InRange(Time.time, 2.95f, 3.1f);
        Assert.False(splash.activeSelf);
    }

    [Fact]
    public void StartupLoadingTextsTypeThenHide()
    {
        TextMesh loading = Text("loading");
        GameObject background = Obj("bg");
        // Within three seconds the radar should spell LOA and then hide itself and its background.
        // In the same time the typer appends four dots and [OK] to GO, playing two one-shot
        // sounds.
        LoadingRadar radar = Make<LoadingRadar>("radar", r => { r.loading_text = loading; r.letters = new[] { "L", "O", "A" }; r.background = background; });
        Typing typing = Make<Typing>("typing", t =>
        {
            t.gameObject.AddComponent<TextMesh>().text = "GO";
            t.gameObject.AddComponent<AudioSource>();
            t.letterPause = 0.05f;
            t.typeSound1 = new AudioClip();
            t.typeSound2 = new AudioClip();
        });
        // Each font adds 95 characters to the cache text, so two fonts give 190. The renderer is
        // left with the last font's material.
        Font[] fonts = { new Font { material = new Material() }, new Font { material = new Material() } };
        PreCacheFonts cache = Make<PreCacheFonts>("cache", c => { c.gameObject.AddComponent<TextMesh>(); c.fonts = fonts; });

        EngineHost.Run(3);
        Assert.Equal("LOA", loading.text);
        Assert.False(background.activeSelf || radar.gameObject.activeSelf);
        Assert.Equal("GO....[OK]", typing.GetComponent<TextMesh>().text);
        Assert.Equal(2, typing.GetComponent<AudioSource>().oneShots.Count);
        Assert.Equal(2 * 95, cache.GetComponent<TextMesh>().text.Length);
        Assert.Same(fonts[1].material, cache.GetComponent<MeshRenderer>().material);
    }

    [Theory]
    [InlineData("brazilian", true, 48)]
    [InlineData(null, false, 46)]
    public void StartupControllerHintByLanguageThenAnyKeyLoadsMenu(string language, bool pt, int size)
    {
        // With the Brazilian language the Portuguese hint shows at size 48, and without a stored
        // language the English hint shows at 46. In the Portuguese case the English mesh is also
        // given the Portuguese text.
        if (language != null) PlayerPrefs.SetString("language_prefs", language);
        TextMesh en = Text("en", "PRESS ANY KEY"), br = Text("pt", "APERTE UMA TECLA");
        en.gameObject.SetActive(false);
        br.gameObject.SetActive(false);
        Make<ControllerAnimation>("hint", c =>
        {
            c.transition = Obj("transition");
            c.joystick = Obj("joystick");
            c.text_EN = en.gameObject;
            c.text_PT = br.gameObject;
            c.text_EN_text = en;
            c.text_PT_text = br;
        });
        EngineHost.Step();
        Assert.Equal(pt, br.gameObject.activeSelf);
        Assert.Equal(!pt, en.gameObject.activeSelf);
        Assert.Equal(size, (pt ? br : en).fontSize);
        Assert.Equal(pt ? "APERTE UMA TECLA" : "PRESS ANY KEY", en.text);

        // After a key press the menu must not load within 0.5 seconds, but it must load within the
        // next 0.3.
        Input.Press(KeyCode.Space);
        EngineHost.Run(0.5f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 0.3f));
    }
}
