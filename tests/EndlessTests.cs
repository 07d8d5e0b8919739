/*
 * Drives a full endless-mode game built by GameScene and checks spawning, kill counting, scoring,
 * the four-enemy cap, pool tiers and the endless bullet pool. Load starts the scene at difficulty
 * 1 with ship 1 in endless mode. Blast kills a spawned enemy with two nuke-wave hits. Shoot sends
 * player-bullet hits until the enemy's private isReady flag turns true and counts how many it
 * took.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndlessTests : Harness
{
    /// <summary>
    /// The increment passed to every Run and RunUntil here, except the tier loop, which uses 0.25.
    /// </summary>
    const float F = 0.1f;

    static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }

    static GameScene Load()
    {
        GameScene g = GameScene.Load(1, 1, 1);
        // Overrides the 1 that GameScene.Load stored, so the only hits are the ones the tests
        // send.
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 0);
        return g;
    }

    static int Points() { return PlayerPrefs.GetInt("PointsPrefs"); }

    static void Blast(GameObject enemy)
    {
        enemy.SendMessage("OnTriggerEnter2D", GameScene.Hit("Wave"));
        enemy.SendMessage("OnTriggerEnter2D", GameScene.Hit("Wave"));
        // A destroyed enemy converts to false, so this waits up to one second for the kill to
        // remove it.
        Assert.True(EngineHost.RunUntil(() => !enemy, 1, F));
    }

    static int Shoot(GameObject enemy)
    {
        EndlessModeEnemyHit hit = enemy.GetComponent<EndlessModeEnemyHit>();
        int n = 0;
        // The 100-hit cap ends the loop if isReady never turns true; the count returned is the
        // number of hits that enemy took.
        while (!GameScene.Field<bool>(hit, "isReady") && n < 100) { hit.SendMessage("OnTriggerEnter2D", GameScene.Hit("bulletsPlayer")); n++; }
        return n;
    }

    [Fact]
    public void EndlessSpawnsEnemiesOnceTheShipIsInAndBulletsKillThem()
    {
        GameScene g = Load();
        Assert.True(g.firstRound.activeSelf);
        Assert.True(EngineHost.RunUntil(() => Enemies().Length > 0, 5, F));
        Assert.False(g.firstRound.activeSelf);
        Assert.Equal("Ship 0(Clone)", GameScene.Ship().name);
        GameObject enemy = Enemies()[0];
        Assert.Equal("enemy endless 0(Clone)", enemy.name);
        EngineHost.Step();
        // A tier-0 enemy takes six bullet hits; the kill then adds one to the endless total and
        // five gun-set points.
        Assert.Equal(6, Shoot(enemy));
        Assert.True(EngineHost.RunUntil(() => !enemy, 1, F));
        Assert.Equal(1, g.stage.ReturnTotalEnemiesKilledInEndlessMode());
        Assert.Equal(5, PlayerPrefs.GetInt("GunSetPoints"));
    }

    [Fact]
    public void EndlessPointsOnlyWhileTheKillCountdownRuns()
    {
        Load();
        EngineHost.Run(5.2f, F);
        int points = Points();
        Assert.True(points > 0);
        EngineHost.Run(1, F);
        Assert.Equal(points, Points());
        Blast(Enemies()[0]);
        // Each blast kill is worth 200 points, and only the endless best score follows the total.
        Assert.Equal(points + 200, Points());
        EngineHost.Run(1, F);
        Assert.True(Points() > points + 200);
        Assert.Equal(Points(), ES2.Load<int>("BestPointsEndlessMode.txt"));
        Assert.Equal(0, ES2.Load<int>("BestPoints.txt"));
    }

    [Fact]
    public void EndlessCountsAtMostFourEnemiesAtOnce()
    {
        Load();
        Assert.True(EngineHost.RunUntil(() => Enemies().Length == 4, 10, F));
        EngineHost.Run(2, F);
        Assert.Equal(4, Enemies().Length);
        Blast(Enemies()[0]);
        Assert.True(EngineHost.RunUntil(() => Enemies().Length == 4, 3, F));
        EngineHost.Run(2, F);
        Assert.Equal(4, Enemies().Length);
    }

    [Fact]
    public void EndlessPoolTierFollowsTheNumberSpawnedAndLifeGrowsWithKills()
    {
        Load();
        string tiers = "";
        GameObject enemy = null;
        while (tiers.Length < 31)
        {
            Assert.True(EngineHost.RunUntil(() => Enemies().Length > 0, 5, 0.25f));
            enemy = Enemies()[0];
            // Index 14 is the tier digit: "enemy endless " is 14 characters long, so "enemy
            // endless 2(Clone)" yields '2'. The expected string is 15 of tier 0, then 15 of tier
            // 1, then one of tier 2.
            tiers += enemy.name[14];
            // The 31st enemy is left alive so that Shoot can measure its life after 30 kills:
            // fourteen hits instead of six.
            if (tiers.Length < 31) Blast(enemy);
        }
        Assert.Equal(new string('0', 15) + new string('1', 15) + "2", tiers);
        EngineHost.Step();
        Assert.Equal(14, Shoot(enemy));
    }

    [Fact]
    public void EndlessEnemyPoolingFillsThePoolAtStart()
    {
        GameObject prefab = EngineHost.Template("enemy bullet");
        // The prefab field is private, so it is set through reflection before the pool's first
        // step fills the shared pool.
        FieldInfo field = typeof(EndlessModeEnemyPooling).GetField("_InitialPoolBulletPrefab", BindingFlags.Instance | BindingFlags.NonPublic);
        Make<EndlessModeEnemyPooling>("Pooling", p => field.SetValue(p, prefab));
        EngineHost.Step();
        GameObject reused = UbhSingletonMonoBehavior<UbhObjectPool>.Instance.GetGameObject(prefab, Vector3.zero, Quaternion.identity);
        Assert.NotNull(reused.GetComponent<UbhBullet>());
    }
}
