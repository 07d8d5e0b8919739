using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The "menu" scene, shared by the menu and ship choice tests.</summary>
public abstract class MenuScene : Harness
{
    /// <summary>
    /// These fields are set inside the scene factory, so they are only valid after Menu has loaded
    /// the scene.
    /// </summary>
    protected MenuTransition mt;
    protected GameObject radar, triangle;
    protected GameObject[] options;
    protected XButtonJoystick x;
    protected OButtonJoystick o;
    protected VirtualLeftJoystick stick;
    protected AudioSource music, sfx;
    /// <summary>
    /// Assertions look this clip up by reference in sfx.oneShots, so one instance is kept per test
    /// object.
    /// </summary>
    protected readonly AudioClip choose = new AudioClip();

    // Saves as the splash seeds them; add puts a test's own objects in before they wake.
    protected void Menu(int area, Action add = null)
    {
        PlayerPrefs.SetInt("MenuAreaTransition", area);
        PlayerPrefs.SetInt("PlayerPrefs_SoundFx", 1);
        foreach (string f in new[] { "UnlockedSecondShipThroughAds", "UnlockedThirdShipThroughAds", "Ship01PowerShow", "Ship02PowerShow", "Ship03PowerShow" })
            if (!ES2.Exists(f + ".txt")) ES2.Save(0, f + ".txt");
        if (!ES2.Exists("CurrentDifficultyLevel.txt")) ES2.Save(1, "CurrentDifficultyLevel.txt");
        EngineHost.RegisterScene("menu", 1, () =>
        {
            mt = Make<MenuTransition>("MenuTransition", m =>
            {
                m.mainMenu = Obj("Main", false); m.settings = Obj("Settings", false); m.playerchoose = Obj("Choose", false);
                m.stageSelection = Obj("Stages", false); m.powerDemonstration = Obj("Powers", false); m.gameMode = Obj("Mode", false);
                m.instructions = Obj("Instructions", false); m.sucessMessage = Obj("Success", false); m.credits = Obj("Credits", false);
                m.transition = Obj("Transition", false); m.click = Obj("Click", false); m.loadingText = Obj("Loading");
                // buttons index 0 is the main menu, 1 settings, 2 ship choice and 3 stage
                // selection. Indexes 4 and 5 are two separate "Buttons" children of gameMode,
                // because In makes a new object on every call; the endless test uses index 5.
                m.buttons = new[] { m.mainMenu, m.settings, m.playerchoose, m.stageSelection, m.gameMode, m.gameMode }.Select(p => In(p, "Buttons")).ToArray();
                m.props = new GameObject[0];
            });
            radar = In(mt.mainMenu, "Radar");
            triangle = In(mt.mainMenu, "Triangle");
            // The four dial options sit under the main menu buttons; the tests find the option for
            // an angle as angle / 30, so 60 degrees is options[2].
            options = Enumerable.Range(0, 4).Select(i => In(mt.buttons[0], "Option" + i)).ToArray();
            // Dial turn time is 0.15 seconds, well under the 0.7 to 1 second the input helpers
            // wait, so each turn has finished before anything is asserted.
            Make<MainMenu_Controller>("Dial", c => { c.radar = radar; c.triangle = triangle; c.options = options; c.time = 0.15f; }, mt.mainMenu.transform);
            Make<MainMenu_Selected>("Selected", s => s.Options = options, mt.mainMenu.transform);
            music = Make<MusicController>("Music", c => { c.totalMusicVolume = 0.5f; c.waitTime = 0.01f; c.startVolume = 0.4f; c.gameObject.AddComponent<AudioSource>(); }).GetComponent<AudioSource>();
            sfx = Make<Sounds>("Sounds", s => { s.menuChoose = choose; s.gameObject.AddComponent<AudioSource>(); }).GetComponent<AudioSource>();
            x = Make<XButtonJoystick>("X", b => b.gameObject.AddComponent<Image>());
            o = Make<OButtonJoystick>("O", b => b.gameObject.AddComponent<Image>());
            stick = Make<VirtualLeftJoystick>("Stick", s => { s.gameObject.AddComponent<Image>(); In(s.gameObject, "Knob").AddComponent<Image>(); });
            add?.Invoke();
        });
        EngineHost.LoadScene("menu");
        EngineHost.Run(0.4f);
    }

    /// <summary>
    /// Makes a named object, active unless told otherwise, parented under parent.
    /// </summary>
    protected static GameObject In(GameObject parent, string name, bool active = true)
    {
        GameObject go = Obj(name, active);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// The order matters: MenuAreaTransition values 0, 1 and 2 map to main menu, ship choice and
    /// success message, and FirstClickTurnsTheDialTheSecondEnters picks panels by index from this
    /// array.
    /// </summary>
    protected GameObject[] Panels()
    {
        return new[] { mt.mainMenu, mt.playerchoose, mt.sucessMessage, mt.settings, mt.credits, mt.gameMode, mt.instructions, mt.stageSelection, mt.powerDemonstration };
    }

    protected void AssertShown(GameObject panel)
    {
        // Passes only when exactly one panel is active and it is the given one.
        Assert.Equal(new[] { panel }, Panels().Where(p => p.activeSelf).ToArray());
    }

    /// <summary>
    /// Holds the button for 0.1 seconds between pointer down and up, then runs after seconds (1 by
    /// default) so the transition it starts can finish.
    /// </summary>
    protected static void Push(IPointerDownHandler button, float after = 1f)
    {
        button.OnPointerDown(new PointerEventData());
        EngineHost.Run(0.1f);
        ((IPointerUpHandler)button).OnPointerUp(new PointerEventData());
        EngineHost.Run(after);
    }

    /// <summary>
    /// OnMouseDown is delivered by SendMessage, then a second of play lets the dial turn or panel
    /// change complete.
    /// </summary>
    protected static void Click(GameObject button)
    {
        button.SendMessage("OnMouseDown");
        EngineHost.Run(1f);
    }

    /// <summary>
    /// The key is held for one step only, so it counts as a single press, and 0.7 seconds then lets
    /// the dial settle.
    /// </summary>
    protected static void Key(KeyCode key)
    {
        Input.Press(key);
        EngineHost.Step();
        Input.Release(key);
        EngineHost.Run(0.7f);
    }
}

public class MenuTests : MenuScene
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void MenuAreaTransitionOpensItsPanelOnly(int area)
    {
        // Every panel starts active, so only MenuTransition hiding all but one can make the
        // assertion pass.
        Menu(area, () => { foreach (GameObject p in Panels()) p.SetActive(true); });
        AssertShown(Panels()[area]);
    }

    [Theory]
    [InlineData(0f)]
    [InlineData(-0.0001f)]
    public void DialTurnsWithTheKeysAndXEntersTheOption(float from)
    {
        // A start of -0.0001 reads back near 360 degrees and must still count as the first option;
        // one DownArrow then turns the dial to 30 and scales options[1] to 0.92.
        Menu(0, () => radar.transform.localEulerAngles = new Vector3(0, 0, from));
        Key(KeyCode.DownArrow);
        Assert.Equal(30, (int)radar.transform.eulerAngles.z);
        Assert.Equal(0.92f, options[1].transform.localScale.x);
        // At 30 degrees X opens settings and plays the choose clip once.
        Push(x);
        AssertShown(mt.settings);
        Assert.Contains(choose, sfx.oneShots);
    }

    /// <summary>
    /// Dial angles here are play 0, settings 30, credits 60 and quit 90. The first click turns from
    /// from to to; the second opens the panel at that Panels() index, or with -1 quits and leaves
    /// the main menu shown.
    /// </summary>
    [Theory]
    [InlineData(typeof(OnClickPlayGame), 90, 0, 5)]
    [InlineData(typeof(OnClickSettings), 0, 30, 3)]
    [InlineData(typeof(OnClickCredits), 90, 60, 4)]
    [InlineData(typeof(OnClickQuit), 30, 90, -1)]
    public void FirstClickTurnsTheDialTheSecondEnters(Type option, int from, int to, int panel)
    {
        GameObject button = null;
        Menu(0, () =>
        {
            radar.transform.localEulerAngles = new Vector3(0, 0, from);
            button = In(mt.buttons[0], "Option");
            // dynamic is used because the four option types are unrelated but each has Radar and
            // triangle members.
            dynamic s = button.AddComponent(option);
            s.Radar = radar;
            s.triangle = triangle;
        });
        Click(button);
        Assert.Equal(to, (int)radar.transform.eulerAngles.z);
        // After a turn the selected option is scaled to 0.92 and the next one (wrapping from 3 to
        // 0) to 0.8.
        Assert.Equal(0.92f, options[to / 30].transform.localScale.x);
        Assert.Equal(0.8f, options[(to / 30 + 1) % 4].transform.localScale.x);
        AssertShown(mt.mainMenu);
        Click(button);
        Assert.Equal(panel < 0, Application.hasQuit);
        AssertShown(panel < 0 ? mt.mainMenu : Panels()[panel]);
    }

    [Fact]
    public void SettingsToggleAutoAttackAndMusicThenExit()
    {
        // Music starts switched off, so music.isPlaying is false until the music button turns it
        // on.
        PlayerPrefs.SetInt("PlayerPrefs_Music", 0);
        AutoAttackOnOff attack = null;
        MusicOnOffButton tune = null;
        ExitButton exit = null;
        Menu(0, () =>
        {
            // Starting at 30 degrees makes the X press open settings.
            radar.transform.localEulerAngles = new Vector3(0, 0, 30);
            GameObject dial = In(mt.settings, "Radar"), tri = In(mt.settings, "Triangle"), b = mt.buttons[1];
            attack = Make<AutoAttackOnOff>("AutoAttack", a => { a.Radar = dial; a.triangle = tri; a.OnButton = In(b, "On"); a.OffButton = In(b, "Off"); }, b.transform);
            tune = Make<MusicOnOffButton>("Music", a => { a.Radar = dial; a.triangle = tri; a.OnButton = In(b, "On"); a.OffButton = In(b, "Off"); }, b.transform);
            exit = Make<ExitButton>("Exit", a => { a.Radar = dial; a.triangle = tri; }, b.transform);
            music.gameObject.AddComponent<MusicActive>();
        });
        Assert.False(music.isPlaying);
        Push(x);
        AssertShown(mt.settings);
        Key(KeyCode.Return);
        // The clicks follow the turn-then-enter rule: the first turns the settings dial to the
        // music button, the second turns music on and the third turns it off, leaving
        // PlayerPrefs_Music at 0 and the Off button shown.
        Click(tune.gameObject);
        Click(tune.gameObject);
        Assert.True(music.isPlaying);
        Click(tune.gameObject);
        // The first exit click only turns the dial, so settings stays shown; the second returns to
        // the main menu.
        Click(exit.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefs_AutoAttack"));
        Assert.True(attack.OnButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerPrefs_Music"));
        Assert.True(tune.OffButton.activeSelf);
        Assert.False(music.isPlaying);
        AssertShown(mt.settings);
        Click(exit.gameObject);
        AssertShown(mt.mainMenu);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CreditsReturnToTheMainMenuWithOOrAClick(bool click)
    {
        GameObject back = null;
        Menu(0, () =>
        {
            // 60 degrees is the credits option, so X opens credits, and either O or a click on
            // Back must close it.
            radar.transform.localEulerAngles = new Vector3(0, 0, 60);
            Make<CreditsMenu_Controller>("Credits", null, mt.credits.transform);
            back = Make<OnClickExitCredits>("Back", null, mt.credits.transform).gameObject;
        });
        Push(x);
        AssertShown(mt.credits);
        if (click) Click(back); else Push(o);
        AssertShown(mt.mainMenu);
    }

    [Fact]
    public void EndlessButtonSetsEndlessModeAndOpensTheShipChoice()
    {
        OnClickGameMode endless = null;
        // The endless button goes under buttons[5], the second child list of the game mode panel.
        Menu(0, () => endless = Make<OnClickGameMode>("Endless", b => b.endlessMode = 1, mt.buttons[5].transform));
        Push(x);
        AssertShown(mt.gameMode);
        Click(endless.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("EndlessMode"));
        AssertShown(mt.playerchoose);
    }

    [Fact]
    public void SuccessMessageTypesThenOOpensTheShipChoice()
    {
        // Saved before Menu so the seeding keeps it; difficulty 2 selects the second introduction
        // message, and area 2 opens the success panel.
        ES2.Save(2, "CurrentDifficultyLevel.txt");
        TextMesh text = null;
        Menu(2, () =>
        {
            text = Make<TypingSuccessMessage>("Message", t =>
            {
                t.gameObject.AddComponent<TextMesh>();
                t.introductionMessages = new[] { Text("One", "Level one won"), Text("Two", "Level two is won") };
                t.clickanywhere = Obj("Tap", false);
            }, mt.sucessMessage.transform).GetComponent<TextMesh>();
            Make<SkipSuccessMessage>("Skip", null, mt.sucessMessage.transform);
        });
        // The message is typed out over time, so this waits up to a second for the full second
        // text.
        Assert.True(EngineHost.RunUntil(() => text.text == "Level two is won", 1));
        // O skips past the message and opens the ship choice.
        Push(o);
        AssertShown(mt.playerchoose);
    }
}
