/*
 * Loads the game scene or builds lone components to check player movement, shooting, gun sets,
 * nukes, lives and game over. Play loads level 2 and waits for the ship; Guns builds a gun
 * controller outside the scene with a 20 point threshold and three guns. Movement cases use fixed
 * 0.02 second steps so distance equals speed times time. Shots are found by tagging the first
 * shoot style "Bullet" and comparing bullet positions with gun positions. Most checks read
 * PlayerPrefs, ES2 saves, Time.timeScale or private fields after a short run.
 */
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Harness
{
    static GameScene Play()
    {
        GameScene g = GameScene.Load(2);
        // The extra step after the ship appears lets its components run their first frame before a
        // test gives input.
        Assert.True(EngineHost.RunUntil(() => GameScene.Ship() != null, 5));
        EngineHost.Step();
        return g;
    }

    static GameObject HitBox() { return GameObject.FindGameObjectWithTag("Player"); }

    /// <summary>
    /// Every touch goes in at y 50; only x varies between tests.
    /// </summary>
    static void Push(VirtualLeftJoystick stick, float x) { stick.OnPointerDown(new PointerEventData { position = new Vector2(x, 50) }); }

    static PLAYER_ShipGunControl Guns()
    {
        return Make<PLAYER_ShipGunControl>("Ship", c => { c.pointsToNextSet = 20; c.guns = new[] { Obj("g1"), Obj("g2"), Obj("g3") }; });
    }

    [Fact]
    public void ShipMovesWithTheLeftStick()
    {
        GameScene g = Play();
        Transform ship = GameScene.Ship().transform;
        Push(g.leftStick, 75);
        for (int i = 0; i < 25; i++) EngineHost.Step(0.02f);
        // 25 steps of 0.02 seconds make 0.5 seconds, so x 1.875 is 3.75 units a second. After
        // release the ship must stay where it stopped.
        Assert.Equal(1.875f, ship.position.x, 0.01f);
        Assert.Equal(-3, ship.position.y, 0.01f);
        g.leftStick.OnPointerUp(null);
        EngineHost.Run(0.2f);
        Assert.Equal(1.875f, ship.position.x, 0.01f);
    }

    /// <summary>
    /// Over 20 steps of 0.02 seconds, 15 units a second moves 6 units and 12.75 moves 5.1. Case 4
    /// expects the dash speed, so the dash wins over LeftShift.
    /// </summary>
    [Theory]
    [InlineData(1, 15)]
    [InlineData(2, 15)]
    [InlineData(3, 12.75)]
    [InlineData(4, 12.75)]
    // 1 LeftShift, 2 pad bumper, 3 dash, 4 dash with LeftShift
    public void SprintAndDashSetTheSpeed(int mode, float perSecond)
    {
        Play();
        GameObject ship = GameScene.Ship();
        if (mode == 1 || mode == 4) Input.Press(KeyCode.LeftShift);
        if (mode == 2) InputManager.ActiveDevice.Press(InputControlType.RightBumper);
        if (mode >= 3) ship.GetComponent<ShipMovement>().ChangeShipSpeed();
        Input.Press(KeyCode.RightArrow);
        // One step first so the input and speed are in effect before the start x is taken.
        EngineHost.Step();
        float x = ship.transform.position.x;
        for (int i = 0; i < 20; i++) EngineHost.Step(0.02f);
        Assert.Equal(perSecond * 0.4f, ship.transform.position.x - x, 0.01f);
    }

    [Theory]
    [InlineData(KeyCode.RightArrow, 0, 1722.1f)]
    [InlineData(KeyCode.A, 0, 205.7f)]
    [InlineData(KeyCode.UpArrow, 1, 945.8f)]
    [InlineData(KeyCode.S, 1, 144.9f)]
    public void MovementStopsAtTheScreenMargin(KeyCode key, int axis, float limit)
    {
        Play();
        Transform ship = GameScene.Ship().transform;
        Input.Press(key);
        EngineHost.Run(1.5f);
        Vector3 at = Camera.main.WorldToScreenPoint(ship.position);
        // Each case names a screen pixel limit on one axis, allowing 17 pixels either way.
        Assert.InRange(axis == 0 ? at.x : at.y, limit - 17, limit + 17);
    }

    [Fact]
    public void ShipShotFiresFromTheActiveGun()
    {
        GameScene g = Play();
        PLAYER_ShipGunControl guns = GameScene.Ship().GetComponent<PLAYER_ShipGunControl>();
        // Tagging the shot prefab makes every bullet it spawns findable by tag.
        guns.guns[0].GetComponent<ShipShot>()._shootStyles[0].tag = "Bullet";
        Assert.True(EngineHost.RunUntil(() => GameObject.FindGameObjectWithTag("Bullet") != null, 2));
        Assert.Equal(guns.guns[0].transform.position, GameObject.FindGameObjectWithTag("Bullet").transform.position);
        EngineHost.Run(0.41f);
        // Three bullets after the first 0.41 seconds of fire, and guns 2 and 3 stay off.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bullet").Length);
        Assert.False(guns.guns[1].activeSelf || guns.guns[2].activeSelf);

        // After a set change only the new set's gun, one unit to the right, fires.
        guns.guns[1].transform.localPosition = Vector3.right;
        // 20 points equal pointsToNextSet, which raises the gun set to 2.
        guns.AddPoints(20);
        EngineHost.Run(1.4f);
        // After the change gun 1 adds no bullets (still 3) and gun 2 fires 4 in 1.4 seconds.
        Assert.Equal(3, Bullets(guns.guns[0]));
        Assert.Equal(4, Bullets(guns.guns[1]));
    }

    /// <summary>
    /// Matches by exact position, which is why gun 2 is moved one unit right: its bullets must not
    /// be counted as gun 1's.
    /// </summary>
    static int Bullets(GameObject gun) { return GameObject.FindGameObjectsWithTag("Bullet").Count(b => b.transform.position == gun.transform.position); }

    [Fact]
    public void WithAutoAttackOffTheGunFiresOnlyWhileTheRightStickIsHeld()
    {
        GameScene g = GameScene.Load(2);
        // Set after the load but before the ship appears, so the ship reads auto-attack as off.
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 0);
        Assert.True(EngineHost.RunUntil(() => GameScene.Ship() != null, 5));
        GameObject gun = GameScene.Ship().GetComponent<PLAYER_ShipGunControl>().guns[0];
        gun.GetComponent<ShipShot>()._shootStyles[0].tag = "Bullet";
        Push(g.rightStick, 100);
        EngineHost.Run(0.2f);
        g.rightStick.OnPointerUp(null);
        EngineHost.Run(0.2f);
        Push(g.rightStick, 100);
        EngineHost.Run(2f);
        // Seven bullets in all from the short hold and the two second hold; none are added once
        // the stick is released.
        Assert.Equal(7, Bullets(gun));
        g.rightStick.OnPointerUp(null);
        EngineHost.Run(1f);
        Assert.Equal(7, Bullets(gun));
    }

    /// <summary>
    /// Cases: set 1 with 0+19 points stays at set 1 with 19; set 1 with 15+5 reaches 20, becomes
    /// set 2 and resets to 0; set 3 with 10+30 stays at 3 (the cap) and resets to 0.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 19, 1, 19)]
    [InlineData(1, 15, 5, 2, 0)]
    [InlineData(3, 10, 30, 3, 0)]
    public void GunPointsRaiseTheSetUpToThree(int set, int points, int add, int newSet, int newPoints)
    {
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 1);
        PlayerPrefs.SetInt("CurrentGunSet", set);
        PlayerPrefs.SetInt("GunSetPoints", points);
        PLAYER_ShipGunControl guns = Guns();
        guns.AddPoints(add);
        EngineHost.Step();
        Assert.Equal(newSet, PlayerPrefs.GetInt("CurrentGunSet"));
        Assert.Equal(newPoints, PlayerPrefs.GetInt("GunSetPoints"));
        // Only the gun at index newSet - 1 is active.
        for (int i = 0; i < 3; i++) Assert.Equal(i == newSet - 1, guns.guns[i].activeSelf);
    }

    [Theory]
    [InlineData(1, 7)]
    [InlineData(2, 9)]
    [InlineData(3, 11)]
    public void BulletDamageFollowsTheGunSet(int set, int hitsToKill)
    {
        GameScene g = GameScene.Load(1);
        PlayerPrefs.SetInt("CurrentGunSet", set);
        GameObject enemy = Object.Instantiate(g.waves[0].GetComponent<WaveController>().enemies[0]);
        EngineHost.Step();
        Collider2D bullet = GameScene.Hit("bulletsPlayer");
        // The enemy must survive hitsToKill - 1 hits and die on the next: 7, 9 and 11 hits for
        // sets 1, 2 and 3.
        for (int i = 1; i < hitsToKill; i++) enemy.SendMessage("OnTriggerEnter2D", bullet);
        EngineHost.Run(0.3f);
        Assert.True(enemy != null);
        enemy.SendMessage("OnTriggerEnter2D", bullet);
        EngineHost.Run(0.3f);
        Assert.True(enemy == null);
    }

    /// <summary>
    /// With auto-attack on the gun fires without input; with it off only the right stick turns
    /// firing on, and an arrow key does not.
    /// </summary>
    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(0, 0, false)]
    [InlineData(0, 1, true)]
    [InlineData(0, 2, false)]
    // push: 0 none, 1 right stick, 2 arrow key
    public void AutoAttackOffFiresOnlyWhileTheRightStickIsPushed(int autoAttack, int push, bool firing)
    {
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", autoAttack);
        PlayerPrefs.SetInt("CurrentGunSet", 1);
        VirtualRightJoystick stick = Make<VirtualRightJoystick>("Right Joystick", s =>
        {
            s.gameObject.AddComponent<Image>();
            // The knob child is added so the stick has the parts it expects.
            Obj("knob").AddComponent<Image>().transform.SetParent(s.transform);
        });
        PLAYER_ShipGunControl guns = Guns();
        EngineHost.Step();
        if (push == 1) Push(stick, 100);
        if (push == 2) Input.Press(KeyCode.RightArrow);
        EngineHost.Run(0.1f);
        Assert.Equal(firing, guns.guns[0].activeSelf);
    }

    [Fact]
    public void SpaceFiresANukeBlast()
    {
        GameScene g = Play();
        Vector3 at = GameScene.Ship().transform.position;
        Input.Press(KeyCode.Space);
        EngineHost.Step();
        WaveBehavior blast = Object.FindObjectOfType<WaveBehavior>();
        // The blast starts at the ship. Nukes drop to 2, the use is recorded for difficulty 2, and
        // time slows to 0.3 until the blast is gone.
        Assert.Equal(at, blast.transform.position);
        Assert.Equal(2, g.stage.ReturnNukes());
        Assert.Equal(1, PlayerPrefs.GetInt("HasUsedMissile_DifficultyLevel02"));
        Assert.Equal(0.3f, Time.timeScale);
        EngineHost.Step();
        // The nuke counter text is only updated on the next step.
        Assert.Equal("x2", g.nukeText.text);
        Assert.True(EngineHost.RunUntil(() => blast == null, 3));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NoNukeFiredWithNoneLeft()
    {
        GameScene g = Play();
        // Tagging the prefab lets each blast be counted; four presses give three blasts and leave
        // no nukes.
        g.nukeBlast.tag = "Blast";
        for (int i = 0; i < 4; i++)
        {
            Input.Press(KeyCode.Space);
            EngineHost.Step();
            Input.Release(KeyCode.Space);
        }
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Blast").Length);
        Assert.Equal(0, g.stage.ReturnNukes());
    }

    [Fact]
    public void BlastKillsEnemiesAndHurtsTheBoss()
    {
        GameScene g = Play();
        GameObject boss = Object.Instantiate(g.bosses[1]);
        Assert.True(EngineHost.RunUntil(() => GameObject.FindGameObjectWithTag("Enemy") != null, 5));
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        Input.Press(KeyCode.Space);
        EngineHost.Step();
        Collider2D blast = Object.FindObjectOfType<WaveBehavior>().GetComponent<BoxCollider2D>();
        enemy.SendMessage("OnTriggerEnter2D", blast);
        boss.SendMessage("OnTriggerEnter2D", blast);
        Assert.True(EngineHost.RunUntil(() => enemy == null, 1));
        // One blast kills the enemy and leaves the boss with 700 life.
        Assert.Equal(700, GameScene.Field<int>(boss.GetComponent<BossHit>(), "life"));
    }

    [Fact]
    public void EnemyBulletCostsALifeAndTheShipRespawns()
    {
        GameScene g = Play();
        GameObject ship = GameScene.Ship();
        // Raising the set to 2 first means the later CurrentGunSet of 1 shows that losing a life
        // resets the guns.
        ship.GetComponent<PLAYER_ShipGunControl>().AddPoints(20);
        Collider2D bullet = GameScene.Hit("bulletsEnemy(Clone)");
        HitBox().SendMessage("OnTriggerEnter2D", bullet);
        // Two hits in the same frame cost only one life (5 to 4).
        HitBox().SendMessage("OnTriggerEnter2D", bullet);
        EngineHost.Step();
        Assert.True(ship == null);
        Assert.Equal(4, g.life.lifeCount);
        Assert.Equal(1, ES2.Load<int>("TotalLifeLost.txt"));
        Assert.Equal(1, PlayerPrefs.GetInt("HasLostLife_DifficultyLevel02"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGunSet"));
        bool exploded = false;
        for (int i = 0; i < g.pool.childCount; i++) exploded |= g.pool.GetChild(i).name == "explosion(Clone)";
        Assert.True(exploded);
        Assert.True(EngineHost.RunUntil(() => GameScene.Ship() != null, 2));
        // After the respawn the hit box collider is disabled, and the life text shows "x4".
        Assert.False(HitBox().GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("x4", g.life.lifeText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerIsDead"));
    }

    [Fact]
    public void NoLivesLeftLoadsGameOver()
    {
        GameScene g = Play();
        Assert.Equal(5, g.life.lifeCount);
        // With one life left a single hit leads to game over: lives reach 0, GameOverIsDone is
        // set, the abort background shows and time slows to 0.1.
        g.life.lifeCount = 1;
        HitBox().SendMessage("OnTriggerEnter2D", GameScene.Hit("bulletsEnemy"));
        EngineHost.Step();
        Assert.Equal(0, g.life.lifeCount);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOverIsDone"));
        Assert.True(g.life.backgroundAbort.activeSelf);
        Assert.Equal(0.1f, Time.timeScale);
        bool respawned = false;
        // Steps in 0.25 second intervals for up to 25 seconds until the "gameover" scene is
        // active, noting that the ship never came back.
        Assert.True(EngineHost.RunUntil(() =>
        {
            respawned |= GameScene.Ship() != null;
            return SceneManager.GetActiveScene().name == "gameover";
        }, 25, 0.25f));
        Assert.False(respawned);
    }
}
