/*
 * Exercises the game's small visual, audio and bullet behaviours inside a harness that hosts the
 * engine. The main fact builds one scene that holds every component and loads it. It then walks
 * through absolute time checkpoints with At, asserting what each component has done by then. The
 * other facts save a difficulty or create stage objects before making the scripts under test. Guns
 * and States build and read rows of gun objects in index order, so their arrays compare element by
 * element.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : Harness
{
    /// <summary>
    /// Runs the engine for the gap between now and t, so every checkpoint is an absolute time since
    /// the clock started, not a delay after the previous checkpoint.
    /// </summary>
    static void At(float t) { EngineHost.Run(t - Time.time); }

    /// <summary>
    /// Each flag becomes one object named by its index (gun0, gun1, ...) with that flag as its
    /// active state.
    /// </summary>
    static GameObject[] Guns(params bool[] on) { return on.Select((a, i) => Obj("gun" + i, a)).ToArray(); }

    static bool[] States(GameObject[] guns) { return guns.Select(g => g.activeSelf).ToArray(); }

    [Fact]
    public void PlayFieldEffectsRunTheirCourse()
    {
        PlayerPrefs.SetInt("PlayerPrefs_SoundFx", 1);
        Input.Press(KeyCode.D);
        ScreenShake cam = null;
        Sounds sounds = null;
        // These locals stay null until the registered builder runs while the scene loads; every
        // assertion after LoadScene depends on that order.
        GameObject bullet = null, enemyBullet = null, outBullet = null, explosion = null, x = null, stars = null, formation = null, boss = null, banner = null, disabler = null, shootSound = null;
        BossWaveController wave = null;
        SpriteRenderer shield = null;
        ObjectScreenShake shaker = null;
        SuperPower power = null;
        GlitchEffect glitch = null;
        Transform rotor = null, planet = null, radar = null, pem = null, bubble = null;
        EngineHost.RegisterScene("game", 2, () =>
        {
            cam = Make<ScreenShake>("Camera", s => { s.tag = "MainCamera"; s.gameObject.AddComponent<Camera>(); s.transform.position = new Vector3(0, 0, -10); });
            sounds = Make<Sounds>("Sounds", s => { s.gameObject.AddComponent<AudioSource>(); s.shoot = new AudioClip(); s.sonar = new AudioClip(); });
            // Both bullets start far outside the view; the first Step is expected to deactivate
            // them.
            bullet = Make<PlayerBullet>("bullet", b => b.transform.position = new Vector3(20, 0, 0)).gameObject;
            outBullet = Make<DestroyBullet>("enemy bullet", b => b.transform.position = new Vector3(0, -10, 0)).gameObject;
            enemyBullet = Make<CollisionDetection>("enemy bullet").gameObject;
            explosion = Make<ExplosionBehavior>("explosion").gameObject;
            x = Make<XBehavior>("x").gameObject;
            shield = Make<ShieldBehavior>("shield", s => s.gameObject.AddComponent<SpriteRenderer>()).GetComponent<SpriteRenderer>();
            stars = Obj("stars");
            // starAmount 4 matches the four children expected under the stars holder after the
            // first step.
            Make<StarsController>("Stars", s => { s.star = EngineHost.Template("star"); s._starHandler = stars.transform; s.starAmount = 4; });
            glitch = Obj("cam_pro").AddComponent<GlitchEffect>();
            disabler = Make<DisableGE>("DisableGE", d => d.cam_pro = glitch.gameObject).gameObject;
            rotor = Make<RotateOverTime>("rotor").transform;
            planet = Make<planetDefenseManager>("planet").transform;
            radar = Make<RadarMovement>("radar", r => r.speed = 90).transform;
            formation = Make<FormationMovement>("formation").gameObject;
            boss = Make<BossSpawnBehavior>("boss").gameObject;
            // Both spawns sit at depth 60 from a camera at z -10, so viewport (0.5, 0.5) lands at
            // world (0, 0, 50) for the first enemy. The second, at viewport (1, 1), is checked
            // against Camera.main.ViewportToWorldPoint at the same depth once it spawns by 2.6 s.
            wave = Make<BossWaveController>("wave", w => { w.enemies = new[] { EngineHost.Template("e1"), EngineHost.Template("e2") }; w.enemyPositions = new[] { new Vector2(0.5f, 0.5f), new Vector2(1, 1) }; });
            shootSound = Make<ShootSound>("gun", g => g.delay = 0.5f).gameObject;
            shaker = Make<ObjectScreenShake>("hud");
            pem = Make<AnimatedPEM>("pem", a => a.gameObject.AddComponent<SpriteRenderer>()).transform;
            bubble = Make<AnimatedShield>("bubble", a => a.gameObject.AddComponent<SpriteRenderer>()).transform;
            // All three texts start hidden; the middle one is the banner that Fade_Player02 should
            // show and then hide again by 0.6 s.
            GameObject[] b = Guns(false, false, false);
            banner = b[1];
            power = Make<SuperPower>("power", p => { p.shields_text = b[0]; p.shieldsandtrack_text = b[1]; p.PEM_text = b[2]; });
        });
        EngineHost.LoadScene("game");
        EngineHost.Step();

        Assert.False(bullet.activeSelf);
        Assert.False(outBullet.activeSelf);
        Assert.Equal(4, stars.transform.childCount);
        Assert.Single(wave.enemyCloneList);
        Assert.Equal(new Vector3(0, 0, 50), wave.enemyCloneList[0].transform.position);
        Assert.Contains(sounds.sonar, sounds.GetComponent<AudioSource>().oneShots);
        enemyBullet.SendMessage("OnTriggerEnter2D", Obj("BulletCleaner").AddComponent<BoxCollider2D>());
        Assert.False(enemyBullet.activeSelf);
        // A shake of 1 moves the HUD one unit on the next step and returns it on the step after.
        shaker.setShake(1);
        EngineHost.Step();
        Assert.Equal(1f, shaker.transform.position.x, 4);
        EngineHost.Step();
        Assert.Equal(0f, shaker.transform.position.x, 4);
        // The camera shake and the banner fade start together, so the two steps below see both
        // still running.
        cam.setShake(0.2f);
        power.Fade_Player02();
        EngineHost.Step();
        EngineHost.Step();
        Assert.NotEqual(new Vector3(0, 0, -10), cam.transform.position);
        Assert.True(banner.activeSelf);
        disabler.SetActive(false);

        // By 0.6 s the shake and fade have ended, the explosion has removed itself, and
        // deactivating DisableGE has left the glitch effect off.
        At(0.6f);
        // Deactivating and reactivating the gun raises OnDisable and OnEnable again, restarting
        // its sound timing before the 1.2 s count of three shoot clips.
        shootSound.SetActive(false);
        shootSound.SetActive(true);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
        Assert.False(banner.activeSelf);
        Assert.True(power.hasFinished);
        // Unity's == reports a destroyed object as null, so this checks that it was destroyed
        // rather than that the reference is missing.
        Assert.True(explosion == null);
        Assert.False(glitch.enabled);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1), boss.transform.localScale);

        At(1.2f);
        Assert.True(x == null);
        Assert.Equal(6f, formation.transform.localPosition.x, 4);
        Assert.Equal(3, sounds.GetComponent<AudioSource>().oneShots.Count(c => c == sounds.shoot));
        Assert.InRange(rotor.eulerAngles.z, 59, 61);
        Assert.InRange(planet.eulerAngles.z, 23, 25);
        // A speed of 90 over 1.2 s gives 108 degrees, hence the 106 to 110 window.
        Assert.InRange(radar.eulerAngles.z, 106, 110);
        Assert.InRange(pem.localScale.x, 2, 14);

        At(2.6f);
        // By 2.6 s the wave's second enemy has spawned as a child of the wave object.
        Assert.Equal(2, wave.enemyCloneList.Count);
        Assert.Equal(wave.transform, wave.enemyCloneList[1].transform.parent);
        Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 60)), wave.enemyCloneList[1].transform.position);
        Assert.False(shield.enabled);
        Assert.Equal(0.1f, pem.localScale.x, 4);
        Assert.Equal(4f, bubble.localScale.x, 4);
        At(3f);
        Assert.Equal(12f, formation.transform.localPosition.x, 4);
        At(4.4f);
        Assert.True(shield == null);
    }

    [Fact]
    public void EnemyGunsFollowTheStage()
    {
        // With no StageManager present, the gun control leaves the given states untouched.
        GameObject[] lone = Guns(true, true, false);
        Make<ENEMY_ShipGunControl>("lone", g => g.guns = lone);
        Assert.Equal(new[] { true, true, false }, States(lone));

        ES2.Save(1, "CurrentDifficultyLevel.txt");
        // Difficulty 1 is saved first. With a StageManager present, both the old and the new gun
        // controls switch to the first gun only.
        Make<StageManager>("Stage", s => { s.enabled = false; s.firstRound = Obj("first", false); });
        GameObject[] old = Guns(false, true, true), fresh = Guns(false, true, true);
        Make<ENEMY_ShipGunControl>("old", g => g.guns = old);
        ENEMY_ShipGunControl_new gun = Make<ENEMY_ShipGunControl_new>("new", g => g.guns = fresh);
        Assert.Equal(new[] { true, false, false }, States(old));
        Assert.Equal(new[] { true, false, false }, States(fresh));
        // ActivateGun counts from 1: 1 keeps gun0 on, and 3 turns on only the third gun (index 2).
        gun.ActivateGun(1);
        Assert.Equal(new[] { true, false, false }, States(fresh));
        gun.ActivateGun(3);
        Assert.Equal(new[] { false, false, true }, States(fresh));
    }

    [Theory]
    [InlineData(1, 0.25f)]
    [InlineData(2, 0.225f)]
    [InlineData(5, 0.8f)]
    public void EnemiesSpawnAtTheDifficultysSize(int difficulty, float size)
    {
        ES2.Save(difficulty, "CurrentDifficultyLevel.txt");
        // Every case starts from a scale of 0.8. Difficulty 5 is expected to keep it, while
        // difficulties 1 and 2 shrink it to 0.25 and 0.225.
        EnemySpawnBehavior e = Make<EnemySpawnBehavior>("enemy", s => s.transform.localScale = new Vector3(0.8f, 0.8f, 1));
        // The 0.1 s run gives the spawn behaviour time to apply its scale.
        EngineHost.Run(0.1f);
        Assert.Equal(size, e.transform.localScale.x, 4);
    }

    [Theory]
    [InlineData("enemy03", true, false)]
    [InlineData("boss_stage2", true, false)]
    [InlineData("NukeWave", false, true)]
    [InlineData("PlayerShip", false, true)]
    public void BulletsStopAtTheirTargets(string target, bool playerBulletStops, bool enemyBulletStops)
    {
        // Each target collider is named after what the scripts look for. A bullet that stops is
        // one that deactivates itself, so the assertions compare against !activeSelf.
        GameObject mine = Make<PlayerBullet>("bullet").gameObject, theirs = Make<CollisionDetection>("enemy bullet").gameObject;
        Collider2D hit = Obj(target).AddComponent<BoxCollider2D>();
        mine.SendMessage("OnTriggerEnter2D", hit);
        theirs.SendMessage("OnTriggerEnter2D", hit);
        Assert.Equal(playerBulletStops, !mine.activeSelf);
        Assert.Equal(enemyBulletStops, !theirs.activeSelf);
    }
}
