/*
 * Checks the HUD and decoration scripts of the game scene over time. The main fact registers a
 * game scene holding all of them, loads it, and asserts at absolute checkpoints reached through
 * At. The smaller facts create one or two scripts without a scene and drive them through the saved
 * difficulty, stage and music settings. Near lets one helper check either a scale or a position.
 */
using UnityEngine;
using Xunit;

public class HudTests : Harness
{
    static void At(float t) { EngineHost.Run(t - Time.time); }

    /// <summary>
    /// Passes when either localScale or world position is within 0.001 of the expected value; the
    /// transform's name is the failure message.
    /// </summary>
    static void Near(Vector3 expected, Transform t) { Assert.True((expected - t.localScale).magnitude < 1e-3f || (expected - t.position).magnitude < 1e-3f, t.name); }

    static void Camera() { Obj("Camera").AddComponent<Camera>().tag = "MainCamera"; }

    static T Sprite<T>(string name) where T : MonoBehaviour
    {
        // Reuses an existing SpriteRenderer or adds one, and gives it a sprite so the resize
        // scripts have something to measure.
        return Make<T>(name, s => (s.GetComponent<SpriteRenderer>() ?? s.gameObject.AddComponent<SpriteRenderer>()).sprite = new Sprite());
    }

    [Fact]
    public void HudDecorationFollowsTheGame()
    {
        // The saved difficulty 3, stage 2 and sub-stage 3 drive the stage text, the wave marker
        // and the current stage checked below.
        ES2.Save(3, "CurrentDifficultyLevel.txt");
        PlayerPrefs.SetInt("CurrentStage", 2);
        PlayerPrefs.SetInt("CurrentSubStage", 3);
        PlayerPrefs.SetInt("PlayerPrefs_Music", 1);
        TextMesh nuke = null, stage = null, code = null, name = null;
        GameObject expander = null, label = null, grower = null, point = null, warning = null, tv = null, instructions = null, show = null, triangle = null, marker = null;
        GameObject stage01 = null, stage02 = null, joy1 = null, joy2 = null, buttons = null, hit = null, lost = null, ok = null, hand = null;
        MessageController messages = null;
        LostConnection connection = null;
        AudioSource music = null;
        MusicController musicController = null;
        EngineHost.RegisterScene("game", 2, () =>
        {
            Camera();
            nuke = Text("nuke");
            nuke.gameObject.AddComponent<NukeTimeLeft>().time = 0.5f;
            label = Obj("label");
            expander = Make<ExpandText>("expander", e => { e.text = label; e.size = new Vector3(2, 2, 1); e.underSize = new Vector3(0.5f, 0.5f, 1); e.time = 0.1f; }).gameObject;
            grower = Make<ExpandObjectScript>("grower").gameObject;
            point = Make<ExpandPointText>("point", p => p.transform.position = new Vector3(3, 3, 0)).gameObject;
            warning = Make<WarningSign>("warning").gameObject;
            tv = Sprite<ResizeTV>("tv").gameObject;
            instructions = Sprite<ResizeInstructions>("instructions").gameObject;
            triangle = Obj("triangle");
            Vector3[] w = new Vector3[10];
            w[9] = new Vector3(1, 1, 1);
            show = Make<WaveShow>("waves", s => { s.triangulo = triangle; s.wave01_positions = w; }).gameObject;
            Vector3[] p9 = new Vector3[9];
            // The marker positions hold x = 1 to 9, so the chosen index can be read from the
            // marker's x.
            for (int i = 0; i < 9; i++) p9[i] = new Vector3(i + 1, 0, 0);
            marker = Make<CurrentWave>("marker", c => c.positions = p9).gameObject;
            stage = Text("stage");
            Make<ChangeStageName>("stageName", c => { c.stageText = stage; c.textToChange = "STAGE"; });
            code = Text("code", "CODE");
            Make<ChangeCode>("stageCode", c => c.stageCode = code);
            Make<ReturnCurrentStage>("current");
            name = Text("name");
            name.gameObject.AddComponent<ChangeName>();
            stage01 = Obj("stage01");
            stage02 = Obj("stage02", false);
            Make<InstructionsAnimation>("instr", a => { a.stage01 = stage01; a.stage02 = stage02; });
            joy1 = Obj("joy1");
            joy2 = Obj("joy2");
            Make<StageTwoAnimation>("stageTwo", a => { a.joystick01 = joy1; a.joystick02 = joy2; });
            hand = Obj("hand");
            hand.transform.position = new Vector3(1, -1, 0);
            Make<StageOneAnimation>("stageOne", a => a.hand = hand);
            buttons = Obj("buttons", false);
            Make<ButtonsShowController>("show", b => b.joystickcontrollers = buttons);
            hit = Obj("hit", false);
            messages = Make<MessageController>("messages", m => m.youveBeenHit = hit);
            lost = Text("lost").gameObject;
            lost.SetActive(false);
            ok = Obj("ok", false);
            connection = Make<LostConnection>("connection", c => { c.text = lost; c.okText = ok; });
            musicController = Make<MusicController>("music", m => { music = m.gameObject.AddComponent<AudioSource>(); m.startVolume = 0.4f; m.totalMusicVolume = 0.42f; m.waitTime = 0.05f; });
        });
        EngineHost.LoadScene("game");
        EngineHost.Step();

        // Each expected x is 16/9 of its height (8 → 14.2222, 10 → 17.7778, 5 → 8.8889, 4 →
        // 7.1111), tying these sizes to a 16:9 view.
        Near(new Vector3(14.2222f, 8, 1), tv.transform);
        Near(new Vector3(17.7778f, 10, 1), instructions.transform);
        Near(new Vector3(-7.1111f, 0, 1), show.transform);
        Near(new Vector3(8.8889f, 5, 1), triangle.transform);
        Assert.Equal("STAGE 3.1.1", stage.text);
        // In the game scene the code text becomes LEADERBOARD; the stage-zero fact shows it left
        // unchanged when no scene is loaded.
        Assert.Equal("LEADERBOARD", code.text);
        Assert.Equal(3, ReturnCurrentStage.currentStage);
        Assert.InRange(int.Parse(name.text), 0, 9998);
        Assert.False(stage01.activeSelf);
        Assert.True(stage02.activeSelf);
        Assert.True(buttons.activeSelf);
        Assert.True(music.isPlaying);
        messages.YouveBeenHit();
        connection.ShowText();
        Assert.True(hit.activeSelf);
        Assert.True(lost.activeSelf);

        At(0.3f);
        // The nuke timer started at 0.5 s, so 0.3 s later it shows 0.2; by 0.7 s it has run out
        // and the text is empty.
        Assert.Equal("0.2", nuke.text);
        Assert.Equal(new Vector3(2, 2, 1), label.transform.localScale);
        Assert.Equal(new Vector3(4, 4, 4), grower.transform.localScale);
        // Stage 2, sub-stage 3 selects index (2 − 1) × 3 + 3 − 1 = 5, whose x is 6.
        Assert.Equal(6f, marker.transform.localPosition.x, 4);
        Assert.Equal(0.15f, joy1.transform.localPosition.y, 4);
        Assert.Equal(0.125f, joy2.transform.localPosition.x, 4);
        Assert.InRange(music.volume, 0.42f, 0.425f);
        // The expander is disabled at 0.3 s while the label is at full size; by 0.7 s the label is
        // back at underSize.
        expander.SetActive(false);

        At(0.7f);
        Assert.Equal("", nuke.text);
        Assert.True(point == null);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1), label.transform.localScale);
        Assert.True(ok.activeSelf);
        Assert.False(lost.activeSelf);
        // The fade-out starts at 0.7 s, from the volume recorded on the next line.
        musicController.CallFadeOutGameOver();
        float loud = music.volume;
        At(1f);
        Assert.Equal(0.2f, warning.transform.localScale.x, 1);

        At(1.6f);
        Assert.False(hit.activeSelf);
        Assert.False(ok.activeSelf);
        // The window allows 16 to 19 drops of 0.012 in the 0.9 s since the fade began, around the
        // 18 waits of 0.05 s that fit into that time.
        Assert.InRange(music.volume, loud - 0.012f * 19, loud - 0.012f * 16);
        At(2f);
        Assert.Equal(0.3f, warning.transform.localScale.x, 1);
        At(7f);
        // By 7 s the hand is back at its starting position.
        Near(new Vector3(1, -1, 0), hand.transform);
    }

    [Fact]
    public void StageZeroShowsAsOneAndKeepsTheSceneCode()
    {
        ES2.Save(0, "CurrentDifficultyLevel.txt");
        TextMesh stage = Text("stage"), code = Text("code", "CODE");
        Make<ChangeStageName>("stageName", c => { c.stageText = stage; c.textToChange = "STAGE"; });
        Make<ChangeCode>("stageCode", c => c.stageCode = code);
        EngineHost.Step();
        Assert.Equal("STAGE 1.1.1", stage.text);
        Assert.Equal("CODE", code.text);
    }

    [Theory]
    [InlineData(1, 1, 1)]
    [InlineData(1, 3, 3)]
    [InlineData(3, 2, 8)]
    [InlineData(4, 1, -5)]
    public void WaveMarkerFollowsStageAndSubStage(int stage, int subStage, float x)
    {
        // The index (stage − 1) × 3 + subStage − 1 picks the x: 1,1 → 1; 1,3 → 3; 3,2 → 8. Stage
        // 4, sub-stage 1 would be index 9, past the nine positions, and the marker keeps its
        // starting −5.
        PlayerPrefs.SetInt("CurrentStage", stage);
        PlayerPrefs.SetInt("CurrentSubStage", subStage);
        Vector3[] p9 = new Vector3[9];
        for (int i = 0; i < 9; i++) p9[i] = new Vector3(i + 1, 0, 0);
        CurrentWave marker = Make<CurrentWave>("marker", c => { c.positions = p9; c.transform.localPosition = new Vector3(-5, 0, 0); });
        EngineHost.Run(0.1f);
        Assert.Equal(x, marker.transform.localPosition.x, 4);
    }

    [Fact]
    public void MusicOffStaysPausedWhileTheVolumeClimbs()
    {
        // With music off, StartMusic and UnPause leave the source silent while its volume still
        // rises over the 0.3 s run.
        PlayerPrefs.SetInt("PlayerPrefs_Music", 0);
        MusicController m = Make<MusicController>("music", c => { c.gameObject.AddComponent<AudioSource>(); c.totalMusicVolume = 1; c.waitTime = 0.05f; });
        EngineHost.Run(0.3f);
        m.StartMusic();
        m.UnPause();
        AudioSource music = m.GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Assert.InRange(music.volume, 0.02f, 0.03f);
    }
}
