using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CampaignTests : Harness
{
    const float F = 0.1f;

    /// <summary>
    /// Walks the pool's children from the end, so it gives the last child in child order whose name
    /// starts with prefix, or null if there is none.
    /// </summary>
    static GameObject Last(GameScene g, string prefix)
    {
        for (int i = g.pool.childCount - 1; i >= 0; i--)
            if (g.pool.GetChild(i).name.StartsWith(prefix)) return g.pool.GetChild(i).gameObject;
        return null;
    }

    // Player bullets until the script's death flag is up; the number of hits it took.
    static int Shoot(Component target, string flag)
    {
        int n = 0;
        // The cap of 500 sends means a target that never raises its flag gives 500 rather than
        // looping forever; the flag is read by name through GameScene.Field.
        while (!GameScene.Field<bool>(target, flag) && n < 500) { target.SendMessage("OnTriggerEnter2D", GameScene.Hit("bulletsPlayer")); n++; }
        return n;
    }

    /// <summary>
    /// Waits up to four seconds for the first wave in the pool, then calls ChangeLevel stage − 1
    /// times (twice for stage 3) and takes one more step before returning.
    /// </summary>
    static GameScene Reach(int difficulty, int stage, int ship = 1)
    {
        GameScene g = GameScene.Load(difficulty, ship);
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 0);
        Assert.True(EngineHost.RunUntil(() => Last(g, "Enemies") != null, 4, F));
        for (int s = 1; s < stage; s++) g.stage.ChangeLevel();
        EngineHost.Step();
        return g;
    }

    [Fact]
    public void CampaignWaveEnemiesComeOneAtATimeAndAClearedWaveLoadsTheNextSubStage()
    {
        GameScene g = GameScene.Load(4);
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 0);
        Assert.True(g.firstRound.activeSelf);
        Assert.Equal(1, ES2.Load<int>("CurrentDifficultyLevel.txt"));
        Assert.True(EngineHost.RunUntil(() => Last(g, "Enemies") != null, 4, F));
        WaveController wave = Last(g, "Enemies").GetComponent<WaveController>();
        Assert.Equal("Enemies 0(Clone)", wave.name);
        Assert.True(EngineHost.RunUntil(() => GameScene.Ship() != null, 5, F));
        // The wave's first enemy is still inactive once the ship is there.
        Assert.False(wave.enemyCloneList[0].activeSelf);
        GameScene.Ship().transform.position = new Vector3(2, -3, 0);
        // Ship and first enemy share x = 2, so the check below demands that each enemy appears at
        // least 1.5 away from the ship in x, e.g. at x = 0.5 or x = 3.5.
        wave.enemyCloneList[0].transform.position = new Vector3(2, 0, 60);
        foreach (GameObject enemy in wave.enemyCloneList)
        {
            Assert.True(EngineHost.RunUntil(() => enemy.activeSelf, 5, F));
            Assert.True(Mathf.Abs(enemy.transform.position.x - 2) >= 1.5f);
            int points = PlayerPrefs.GetInt("PointsPrefs");
            // Points must change within a second of 1/60 steps while the enemy lives, and during
            // that time CheckEnemies counts just that one enemy.
            Assert.True(EngineHost.RunUntil(() => PlayerPrefs.GetInt("PointsPrefs") != points, 1, 1 / 60f));
            Assert.Equal(1, g.stage.CheckEnemies());
            points = PlayerPrefs.GetInt("PointsPrefs");
            Shoot(enemy.GetComponent<EnemyHit>(), "isReady");
            enemy.SendMessage("OnTriggerEnter2D", GameScene.Hit("Dash"));
            Assert.True(EngineHost.RunUntil(() => !enemy, 1, 1 / 60f));
            // Bullets until isReady, then a dash hit removes the enemy, which must be worth
            // exactly 100 points over the total taken before shooting.
            Assert.Equal(points + 100, PlayerPrefs.GetInt("PointsPrefs"));
        }
        // Once the last enemy is gone: sub-stage 2, the newest wave is Enemies 1, the old wave is
        // destroyed and the gun set is 2.
        Assert.Equal(2, g.stage.ReturnSubLevel());
        Assert.Equal("Enemies 1(Clone)", Last(g, "Enemies").name);
        Assert.False(wave);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentGunSet"));
        int shown = PlayerPrefs.GetInt("PointsPrefs");
        EngineHost.Step(F);
        // The score shows as "0", the points and "/", so 1234 points reads "01234/"; the best
        // score reads "01234".
        Assert.Equal("0" + shown + "/", g.points.pointsText.text);
        Assert.Equal("0" + shown, g.points.bestPointsText.text);
        Assert.Equal(PlayerPrefs.GetInt("PointsPrefs"), ES2.Load<int>("BestPoints.txt"));
        Assert.Equal(0, ES2.Load<int>("BestPointsEndlessMode.txt"));
        Assert.Equal(1.4f, GameScene.Field<float>(g.stage, "stageTime"), 3);
    }

    [Theory]
    [InlineData(1, 1, 3, 2)]
    [InlineData(2, 3, 2, 16)]
    [InlineData(3, 2, 1, 21)]
    [InlineData(3, 3, 3, 26)]
    public void CampaignWaveFollowsDifficultyStageAndSubStage(int difficulty, int stage, int subStage, int wave)
    {
        GameScene g = Reach(difficulty, stage);
        for (int s = 1; s < subStage; s++) g.stage.ChangeSubLevel();
        Assert.Equal("Enemies " + wave + "(Clone)", Last(g, "Enemies").name);
    }

    [Theory]
    [InlineData(1, 1, 1, 1, 7, 4, 75)]
    [InlineData(2, 3, 2, 2, 14, 9, 132)]
    [InlineData(3, 2, 3, 3, 24, 6, 163)]
    public void CampaignEnemyShieldAndBossLifeByDifficultyAndStageDamageByShipAndGunSet(int difficulty, int stage, int ship, int gunSet, int enemyHits, int shieldHits, int bossHits)
    {
        GameScene g = Reach(difficulty, stage, ship);
        // Set after Reach, so the row's gun set is the one in force when shooting starts.
        PlayerPrefs.SetInt("CurrentGunSet", gunSet);
        GameObject enemy = Last(g, "Enemies").GetComponent<WaveController>().enemyCloneList[0];
        // The wave's first enemy starts inactive, so it is switched on by hand before it is shot.
        enemy.SetActive(true);
        EnemyShield shield = Make<EnemyShield>("shield", s => s.addLife = 5);
        GameObject boss = Object.Instantiate(g.bosses[difficulty - 1], Vector3.zero, Quaternion.identity);
        EngineHost.Step();
        Assert.Equal(enemyHits, Shoot(enemy.GetComponent<EnemyHit>(), "isReady"));
        Assert.Equal(shieldHits, Shoot(shield, "isReady"));
        // Each row fixes the bullets taken: the wave's first enemy, a shield made here with
        // addLife 5, and the boss from bosses[difficulty − 1], placed at the origin.
        Assert.Equal(bossHits, Shoot(boss.GetComponent<BossHit>(), "isDone"));
    }

    [Fact]
    public void CampaignBossWarningAfterSubStageThreeAndADeadBossOpensTheNextStage()
    {
        GameScene g = Reach(2, 1);
        g.stage.ChangeSubLevel();
        g.stage.ChangeSubLevel();
        EngineHost.Step(F);
        // Two ChangeSubLevel calls from 1 give sub-stage 3 of stage 1 at difficulty 2, shown as
        // "2. 1. 3".
        Assert.Equal("STAGE\n2. 1. 3", g.points.currentStageText.text);
        Assert.False(g.warning.activeSelf);
        // Going past sub-stage 3 must raise the warning within a second; once the boss model is in
        // the pool it must be off again, with the wave still Enemies 11.
        g.stage.ChangeSubLevel();
        Assert.True(EngineHost.RunUntil(() => g.warning.activeSelf, 1, F));
        Assert.True(EngineHost.RunUntil(() => Last(g, "bossModel") != null, 8, F));
        Assert.False(g.warning.activeSelf);
        Assert.Equal("Enemies 11(Clone)", Last(g, "Enemies").name);
        GameObject boss = Last(g, "bossModel");
        EngineHost.Step();
        Assert.Equal("bossModel 1(Clone)", boss.name);
        int points = PlayerPrefs.GetInt("PointsPrefs");
        Shoot(boss.GetComponent<BossHit>(), "isDone");
        // Killing the boss must be worth exactly 1000 points.
        Assert.Equal(points + 1000, PlayerPrefs.GetInt("PointsPrefs"));
        Assert.True(EngineHost.RunUntil(() => g.stage.ReturnLevel() == 2, 2, F));
        EngineHost.Step();
        Assert.False(boss);
        // Stage 2 then starts with Enemies 12, and the test expects 6 lives and 4 nukes at that
        // point.
        Assert.Equal("Enemies 12(Clone)", Last(g, "Enemies").name);
        Assert.Equal(6, g.life.lifeCount);
        Assert.Equal(4, g.stage.ReturnNukes());
    }

    [Theory]
    [InlineData(1, 1, 0, "", 0, 2, "NOHIT NOMISSILES WIN_LEVEL_01")]
    [InlineData(2, 2, 1, "HasLostLife", 0, 1, "NOMISSILES WIN_LEVEL_02")]
    [InlineData(2, 1, 0, "", 0, 2, null)]
    [InlineData(3, 3, 0, "", 2, 2, "ENDGAME NOHIT NOMISSILES SHIP03_WIN")]
    [InlineData(3, 1, 1, "HasUsedMissile", 1, 1, "ENDGAME NOHIT")]
    public void CampaignFinalBossOfStageThreeStepsTheDifficultyAndMarksAchievements(int difficulty, int ship, int hasEnded, string flag, int played, int area, string achievements)
    {
        GameScene g = GameScene.Load(difficulty, ship);
        ES2.Save(hasEnded, "HasEndedTheGame.txt");
        // The key joins the row's flag to the difficulty, e.g. "HasLostLife_DifficultyLevel02" for
        // the second row.
        PlayerPrefs.SetInt(flag + "_DifficultyLevel0" + difficulty, 1);
        PlayerPrefs.SetInt("TotalLevelsPlayedWithShip0" + ship, played);
        if (achievements != null)
        {
            GameObject steam = Obj("Steam", false);
            // SteamAchievements is looked up by name in the game's assembly and added while its
            // object is inactive; rows with null add none and expect an empty set.
            steam.AddComponent(typeof(StageManager).Assembly.GetType("SteamAchievements"));
            steam.SetActive(true);
        }
        g.stage.ChangeLevel();
        // Two ChangeLevel calls take the game from stage 1 to stage 3 before the boss is made.
        g.stage.ChangeLevel();
        GameObject boss = Object.Instantiate(g.bosses[difficulty - 1], Vector3.zero, Quaternion.identity);
        EngineHost.Step();
        Shoot(boss.GetComponent<BossHit>(), "isDone");
        Assert.True(EngineHost.RunUntil(() => g.background.activeSelf, 1, F));
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 3, F));
        Assert.Equal(difficulty + 1, ES2.Load<int>("CurrentDifficultyLevel.txt"));
        Assert.Equal(area, PlayerPrefs.GetInt("MenuAreaTransition"));
        // HasEndedTheGame.txt becomes 1 only at difficulty 3; otherwise it must keep the value
        // saved above.
        Assert.Equal(difficulty == 3 ? 1 : hasEnded, ES2.Load<int>("HasEndedTheGame.txt"));
        // Names lose "_ACHIEVEMENT" and are sorted; e.g. the last row, with HasUsedMissile set,
        // expects "ENDGAME NOHIT", without NOMISSILES, and the second row, with HasLostLife set,
        // lacks NOHIT.
        Assert.Equal(achievements ?? "", string.Join(" ", SteamUserStats.Achievements.Select(a => a.Replace("_ACHIEVEMENT", "")).OrderBy(a => a)));
    }
}
