/*
 * Loads level 2 of the game scene and checks the pause toggle from Escape, the on-screen pause
 * button and a pad Command press. While paused the pause menu shows, time scale is 0.0001, music
 * is paused, the right stick is hidden, nukes are disabled and tweens hold still; resuming undoes
 * all of this. A private "routineBool" on the stage marks a window in which the tests wait before
 * toggling again, and pause requests during a wave change or while the ship is down are checked
 * separately.
 */
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PauseTests : Harness
{
    /// <summary>
    /// Reads the stage's private routineBool by name; the tests wait for it to be false before
    /// acting, since a toggle while it is true may not be taken.
    /// </summary>
    static bool Blocked(GameScene g) { return GameScene.Field<bool>(g.stage, "routineBool"); }

    static GameScene Ready()
    {
        GameScene g = GameScene.Load(2);
        // Up to 8 seconds for the ship to appear and the stage to leave its blocked state.
        Assert.True(EngineHost.RunUntil(() => GameScene.Ship() != null && !Blocked(g), 8));
        return g;
    }

    /// <summary>
    /// source 0 is Escape, 1 the pause button and 2 the pad Command. Every source is released after
    /// one step, and a second step follows so the next Toggle sees a fresh press.
    /// </summary>
    static void Toggle(GameScene g, int source)
    {
        if (source == 0) Input.Press(KeyCode.Escape);
        if (source == 1) g.pauseButton.OnPointerDown(new PointerEventData());
        if (source == 2) InputManager.ActiveDevice.Press(InputControlType.Command);
        EngineHost.Step();
        Input.Release(KeyCode.Escape);
        InputManager.ActiveDevice.Release(InputControlType.Command);
        EngineHost.Step();
    }

    static void Settle(GameScene g) { Assert.True(EngineHost.RunUntil(() => !Blocked(g), 5)); }

    [Fact]
    public void EscapePausesAndResumes()
    {
        GameScene g = Ready();
        AudioSource music = g.music.GetComponent<AudioSource>();
        GameObject tweened = new GameObject("Tweened");
        // Started before pausing; its x must not change while paused and must reach 5 within 0.5
        // seconds of resuming.
        LeanTween.moveLocalX(tweened, 5, 0.5f);
        Toggle(g, 0);
        float x = tweened.transform.localPosition.x;
        Assert.True(g.pauseMenu.activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(music.isPaused);
        Assert.False(g.rightStick.gameObject.activeSelf);
        Assert.False(GameScene.Ship().GetComponent<PlayerNukeController>().enabled);
        Settle(g);
        Assert.Equal(x, tweened.transform.localPosition.x);
        Toggle(g, 0);
        Assert.False(g.pauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
        Assert.True(GameScene.Ship().GetComponent<PlayerNukeController>().enabled);
        EngineHost.Run(0.5f);
        Assert.Equal(5, tweened.transform.localPosition.x);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void PauseButtonAndPadCommandToggle(int source)
    {
        GameScene g = Ready();
        Toggle(g, source);
        // 60 extra steps check that the pause menu stays open and does not close again by itself.
        for (int i = 0; i < 60; i++) EngineHost.Step();
        Assert.True(g.pauseMenu.activeSelf);
        Settle(g);
        Toggle(g, source);
        Assert.False(g.pauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoPauseWhileTheNextWaveLoads()
    {
        GameScene g = Ready();
        Collider2D blast = GameScene.Hit("Wave");
        HashSet<GameObject> hit = new HashSet<GameObject>();
        // Every enemy found gets one blast hit, and the set stops an enemy being hit twice, until
        // the ship is removed for the next wave. A pause asked at that moment must not open the
        // menu, even after the ship is back.
        Assert.True(EngineHost.RunUntil(() =>
        {
            GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
            if (enemy != null && hit.Add(enemy)) enemy.SendMessage("OnTriggerEnter2D", blast);
            return GameScene.Ship() == null;
        }, 5));
        Toggle(g, 0);
        Assert.True(EngineHost.RunUntil(() => GameScene.Ship() != null, 3));
        for (int i = 0; i < 5; i++) EngineHost.Step();
        Assert.False(g.pauseMenu.activeSelf);
    }

    [Fact]
    public void PauseAskedWhileTheShipIsDownWaitsForTheRespawn()
    {
        GameScene g = Ready();
        // An enemy bullet downs the ship; Escape then must not open the menu at once but only
        // after the respawn, with the game paused.
        GameObject.FindGameObjectWithTag("Player").SendMessage("OnTriggerEnter2D", GameScene.Hit("bulletsEnemy"));
        Toggle(g, 0);
        Assert.False(g.pauseMenu.activeSelf);
        Assert.True(EngineHost.RunUntil(() => g.pauseMenu.activeSelf, 3));
        Assert.NotNull(GameScene.Ship());
        Assert.Equal(0.0001f, Time.timeScale);
    }
}
