/*
 * Drives the ship choice menu through stick, x and o presses and checks what each step shows,
 * saves and loads. Choose builds the whole menu before every test and keeps the pointer, the
 * second ship, the first power and the briefing text in fields for the assertions. StickRight then
 * moves the pointer one slot, and the Push calls pick a ship or back out.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class ShipChoiceTests : MenuScene
{
    /// <summary>
    /// Set by Choose and read by the tests after it, so each test must call Choose before touching
    /// them.
    /// </summary>
    GameObject pointer, ship2, power01;
    TextMesh briefing;

    // The menu opened on the ship choice, with the power demo and instructions panels filled in.
    void Choose()
    {
        Menu(1, () =>
        {
            GameObject p = mt.playerchoose;
            // The slots sit 2.7 apart, at -2.7, 0 and 2.7. The pointer starts on the first slot's
            // spot, so one move right should put it at x 0.
            GameObject Slot(float at) { GameObject s = In(p, "Slot"); s.transform.localPosition = new Vector3(at, 0, 0); return s; }
            pointer = Slot(-2.7f);
            ship2 = In(p, "Ship2", false);
            Make<PlayerChoose>("Picker", c =>
            {
                c.triangle = pointer; c.triangle1 = Slot(-2.7f); c.triangle2 = Slot(0); c.triangle3 = Slot(2.7f);
                c.ship2_unlocked = ship2; c.ship2_locked = In(p, "Locked2"); c.ship3_unlocked = In(p, "Ship3"); c.ship3_locked = In(p, "Locked3");
            }, p.transform);
            GameObject d = mt.powerDemonstration;
            Make<PowersController>("Demo", c => { c.power01 = power01 = In(d, "P1", false); c.power02 = In(d, "P2", false); c.power03 = In(d, "P3", false); }, d.transform);
            GameObject intro = Obj("Intro");
            Make<OnClickInstructions>("Go", c =>
            {
                c.instructions = new[] { Obj("Controls") }; c.props = new GameObject[0];
                // The box, both introduction texts and the click hint all share the single Intro
                // object.
                c.box = c.introductionText_EN = c.introductionText_PT = c.clickAnywhereText = intro;
            }, mt.instructions.transform);
            briefing = Make<TypingInstructions>("Briefing", t =>
            {
                t.gameObject.AddComponent<TextMesh>();
                t.introductionMessages = new[] { Text("B1", "Briefing one"), Text("B2", "Briefing two"), Text("B3", "Briefing three") };
                t.endlessModeText = Text("BE", "Endless briefing");
                t.clickanywhere = Obj("Tap", false);
            }, mt.instructions.transform).GetComponent<TextMesh>();
        });
    }

    void StickRight()
    {
        // A press at (100, 50) is held for one engine step and then released. The 0.7 seconds let
        // the move finish before the test reads the pointer.
        stick.OnPointerDown(new PointerEventData { position = new Vector2(100, 50) });
        EngineHost.Step();
        stick.OnPointerUp(new PointerEventData());
        EngineHost.Run(0.7f);
    }

    [Fact]
    public void StickMovesThePointerAndXPicksTheShip()
    {
        // Saving 1 for the ads unlock makes the second ship available, so x picks it and
        // ShipChoose becomes 2.
        ES2.Save(1, "UnlockedSecondShipThroughAds.txt");
        Choose();
        StickRight();
        Assert.Equal(0f, pointer.transform.position.x);
        Assert.True(ship2.activeSelf);
        Push(x);
        Assert.Equal(2, PlayerPrefs.GetInt("ShipChoose"));
        AssertShown(mt.powerDemonstration);
    }

    [Theory]
    [InlineData(null, 0)]
    [InlineData(ShowResult.Skipped, 0)]
    [InlineData(ShowResult.Finished, 1)]
    public void LockedShipUnlocksOnlyAfterAFinishedAdAndOReturns(ShowResult? ad, int unlocked)
    {
        // With no ready ad, or with a skipped one, nothing is unlocked. Only a finished rewarded
        // video sets the save to 1 and shows the ship. Either way no choice is stored, and the
        // picker stays up until o returns to the main menu.
        if (ad.HasValue) Advertisement.MakeReady("rewardedVideo", ad.Value);
        Choose();
        StickRight();
        Assert.False(ship2.activeSelf);
        Push(x);
        Assert.Equal(unlocked == 1, ship2.activeSelf);
        Assert.Equal(unlocked, ES2.Load<int>("UnlockedSecondShipThroughAds.txt"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShipChoose"));
        AssertShown(mt.playerchoose);
        Push(o);
        AssertShown(mt.mainMenu);
    }

    [Fact]
    public void FirstPickShowsThePowerThenTheBriefingAndLoadsTheGame()
    {
        Choose();
        Push(x);
        AssertShown(mt.powerDemonstration);
        Assert.True(power01.activeSelf);
        // The first pick records that ship one's power was shown, and later picks rely on this to
        // skip the demo.
        Assert.Equal(1, ES2.Load<int>("Ship01PowerShow.txt"));
        Push(x, 1.5f);
        AssertShown(mt.instructions);
        Assert.True(EngineHost.RunUntil(() => briefing.text == "Briefing one", 1));
        float pressed = Time.time;
        // From this press, build index 2 must load 8.5 to 8.7 seconds later, with the music turned
        // down below 0.3.
        Push(x, 0);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 10, 0.05f));
        Assert.InRange(Time.time - pressed, 8.5f, 8.7f);
        Assert.True(music.volume < 0.3f);
    }

    [Theory]
    [InlineData(2, 0, "Briefing two")]
    [InlineData(4, 0, "Briefing one")]
    [InlineData(2, 1, "Endless briefing")]
    public void LaterPickSkipsThePowerDemoAndTypesTheBriefing(int difficulty, int endless, string text)
    {
        // With the power already marked as shown, x goes straight to the instructions. Difficulty
        // 2 types the second briefing, 4 types the first, and endless mode types the endless text.
        ES2.Save(1, "Ship01PowerShow.txt");
        ES2.Save(difficulty, "CurrentDifficultyLevel.txt");
        PlayerPrefs.SetInt("EndlessMode", endless);
        Choose();
        Push(x, 1.5f);
        AssertShown(mt.instructions);
        Assert.False(power01.activeSelf);
        Assert.True(EngineHost.RunUntil(() => briefing.text == text, 1));
    }
}
