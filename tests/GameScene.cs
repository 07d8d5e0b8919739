/*
 * Rebuilds the game scene in code for tests that need the whole game running. Load writes the
 * saves and preferences the menu would leave. It registers the menu, game and gameover scenes
 * under build indices 1, 2 and 3, then loads the game scene, whose builder is Build on the
 * returned instance, so the public fields are filled only once that load has run. Build creates
 * the camera, audio, joysticks, prefabs and HUD, then wires them all into StageManager. Field,
 * Ship and Hit let tests read private script state, find the spawned ship by its PlayerParent tag,
 * and create colliders named like the objects the scripts react to.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene (build index 2) as a scene load builds it, with plain prefabs: 27 waves of two
/// enemies ("Enemies N"), three bosses, three ships (root tagged PlayerParent with three guns, the
/// hit box tagged Player, the nuke blast "Wave"), endless enemies for each tier, and the HUD.
/// </summary>
public class GameScene
{
    public StageManager stage;
    public PointsController points;
    public LifeController life;
    public MusicController music;
    public ScreenShake shake;
    public PauseButtonJoystick pauseButton;
    public VirtualLeftJoystick leftStick;
    public VirtualRightJoystick rightStick;
    public Transform pool;
    public GameObject pauseMenu, warning, firstRound, background, nukeBlast, explosion;
    public TextMesh nukeText;
    /// <summary>
    /// The array sizes match Build's loops: 27 waves, and one ship, boss and endless enemy for each
    /// index from 0 to 2.
    /// </summary>
    public GameObject[] waves = new GameObject[27], ships = new GameObject[3], bosses = new GameObject[3], endless = new GameObject[3];

    /// <summary>Saves and settings as the menu leaves them, then the game scene loaded.</summary>
    public static GameScene Load(int difficulty = 1, int ship = 1, int endlessMode = 0)
    {
        // Best scores, deaths and the end-of-game flag are reset to 0 on every load, so earlier
        // runs leave nothing behind.
        foreach (string file in new[] { "BestPoints.txt", "BestPointsEndlessMode.txt", "TotalLifeLost.txt", "HasEndedTheGame.txt" })
            ES2.Save(0, file);
        ES2.Save(difficulty, "CurrentDifficultyLevel.txt");
        PlayerPrefs.SetInt("ShipChoose", ship);
        PlayerPrefs.SetInt("EndlessMode", endlessMode);
        PlayerPrefs.SetInt("PlayerPrefs_SoundFx", 1);
        PlayerPrefs.SetInt("PlayerPrefs_Music", 1);
        PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 1);
        GameScene g = new GameScene();
        // The menu and gameover scenes are registered with empty builders so the game has scenes
        // to switch to at indices 1 and 3.
        EngineHost.RegisterScene("game", 2, g.Build);
        EngineHost.RegisterScene("menu", 1, () => { });
        EngineHost.RegisterScene("gameover", 3, () => { });
        // Build runs during this load, so g's fields are already set when Load returns.
        EngineHost.LoadScene("game");
        return g;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Every prefab gets a BoxCollider2D and a SpriteRenderer, the parts the scripts use on
        // spawned objects.
        GameObject go = EngineHost.Template(name);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Child(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        // The object is parented first and only then given its active state; the guns pass false
        // so they start hidden.
        go.SetActive(active);
        return go;
    }

    static T Stick<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Image>();
        // The root and its child named knob both carry an Image before the joystick script is
        // added last, so the script finds them from the moment it is created.
        Child("knob", go.transform).AddComponent<Image>();
        return go.AddComponent<T>();
    }

    void Build()
    {
        // The MainCamera tag lets Camera.main find it; at z -10 it looks at the play field around
        // z 0.
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        shake = cam.AddComponent<ScreenShake>();
        new GameObject("Sounds").AddComponent<AudioSource>().gameObject.AddComponent<Sounds>();
        music = new GameObject("Music").AddComponent<AudioSource>().gameObject.AddComponent<MusicController>();
        music.totalMusicVolume = 0.5f;
        // A 0.01 s wait keeps music fades short in test time.
        music.waitTime = 0.01f;
        leftStick = Stick<VirtualLeftJoystick>("Left Joystick");
        rightStick = Stick<VirtualRightJoystick>("Right Joystick");
        pauseButton = Stick<PauseButtonJoystick>("Pause Button");
        pool = new GameObject("Characters").transform;

        explosion = Prefab("explosion");
        // The nuke blast is named "Wave", the collider name the scripts react to, and carries an
        // EdgeCollider2D in addition to its box.
        nukeBlast = Prefab("Wave");
        nukeBlast.AddComponent<EdgeCollider2D>();
        nukeBlast.AddComponent<WaveBehavior>();
        GameObject bullet = Prefab("bulletsPlayer");
        bullet.AddComponent<PlayerBullet>();
        GameObject enemy = Prefab("enemy", "Enemy");
        enemy.AddComponent<EnemyHit>();
        for (int i = 0; i < 27; i++)
        {
            waves[i] = EngineHost.Template("Enemies " + i);
            // Each wave spawns the same enemy prefab twice.
            waves[i].AddComponent<WaveController>().enemies = new[] { enemy, enemy };
        }
        for (int i = 0; i < 3; i++)
        {
            bosses[i] = Prefab("bossModel " + i);
            bosses[i].AddComponent<BossHit>();
            endless[i] = Prefab("enemy endless " + i, "Enemy");
            endless[i].AddComponent<EndlessModeEnemyHit>();
            // Ship roots carry the PlayerParent tag that Ship() searches for.
            ships[i] = Prefab("Ship " + i, "PlayerParent");
            ShipMovement move = ships[i].AddComponent<ShipMovement>();
            move.normalSpeed = 5;
            move.sprintSpeed = 10;
            ships[i].AddComponent<PlayerNukeController>().wave = nukeBlast;
            PLAYER_ShipGunControl guns = ships[i].AddComponent<PLAYER_ShipGunControl>();
            guns.pointsToNextSet = 20;
            guns.guns = new GameObject[3];
            for (int n = 0; n < 3; n++)
            {
                // The guns start as inactive children of the ship, each with the bulletsPlayer
                // prefab as its only shot style.
                guns.guns[n] = Child("gun " + n, ships[i].transform, false);
                ShipShot shot = guns.guns[n].AddComponent<ShipShot>();
                shot._shootStyles = new[] { bullet };
                shot._instSpeed = 0.2f;
            }
            // The hit box is a separate child tagged Player, carrying its own collider and the
            // explosion used by PlayerHit.
            GameObject hitBox = Child("hit box", ships[i].transform);
            hitBox.tag = "Player";
            hitBox.AddComponent<BoxCollider2D>();
            hitBox.AddComponent<PlayerHit>().explosion = explosion;
        }

        TextMesh stageText = Harness.Text("Stage Text");
        points = new GameObject("Points").AddComponent<PointsController>();
        points.pointsText = Harness.Text("Points Text");
        points.bestPointsText = Harness.Text("Best Points Text");
        points.currentStageText = stageText;
        // The same stage text serves as currentStageText and, through its GameObject, as
        // StageText.
        points.StageText = stageText.gameObject;
        points.background = new GameObject("Stage Background");
        points.bar = new GameObject("Bar");
        points.triangle = new GameObject("Triangle");
        points.font01 = new Font { material = new Material() };
        points.font02 = new Font { material = new Material() };

        life = new GameObject("Lives").AddComponent<LifeController>();
        life.lifeText = Harness.Text("Life Text");
        life.shipLife = new GameObject("Ship Life");
        life.textLife = life.lifeText.gameObject;
        life.Abort = new GameObject("Abort");
        life.backgroundAbort = new GameObject("Abort Background");
        // The abort background starts hidden.
        life.backgroundAbort.SetActive(false);
        // The chained assignments give the map and both abort texts one shared object; the next
        // line makes shipLife serve both life slots.
        life.map = life.abortText01 = life.abortText02 = new GameObject("Abort Texts");
        life.points = points.pointsText.gameObject;
        life.lifes1 = life.lifes2 = life.shipLife;
        life.nukes = new GameObject("Nukes");

        GameObject manager = new GameObject("StageManager");
        manager.AddComponent<EndlessModeEnemyPooling>();
        stage = manager.AddComponent<StageManager>();
        stage.shipModelSpawn = new Vector3(0, -3, 0);
        stage._CharacterPool = pool;
        // Characters and endless enemies spawn under the same Characters transform.
        stage._EndlessModeEnemyPool = pool;
        stage.shipModel = ships;
        stage._enemyWaves = waves;
        stage.bossModel = bosses;
        stage.envyObjects = new[] { explosion, explosion };
        stage.endlessModeEnemies_level01 = new[] { endless[0] };
        stage.endlessModeEnemies_level02 = new[] { endless[1] };
        stage.endlessModeEnemies_level03 = new[] { endless[2] };
        // Each Hidden object starts inactive. The chained assignments also keep a handle in
        // GameScene so tests can check it, for example firstRound in the endless tests.
        stage._GamePause = pauseMenu = Hidden("Pause Menu");
        stage.warningCommander = warning = Hidden("Warning");
        stage.warningCommanderEndless = Hidden("Warning Endless");
        stage.warningBlinkingObjects = Hidden("Warning Lights");
        stage.firstRound = firstRound = Hidden("First Round");
        stage.background = background = Hidden("Win Background");
        stage.stageGO = Harness.Text("Stage").gameObject;
        stage.rightJoystick = rightStick.gameObject;
        stage.leftJoystick = leftStick.gameObject;
        stage.joystickButtons = Hidden("Joystick Buttons");
        // Endless enemies spawn one second apart.
        stage.endlessModeIntervalBetweenEnemySpawn = 1;

        NukeController nukes = new GameObject("Nuke HUD").AddComponent<NukeController>();
        nukes.nukeText = nukeText = Harness.Text("Nuke Text");
        nukes.nukeIcon = new GameObject("Nuke Icon");
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>A private field of a script, as the inspector would show it.</summary>
    public static T Field<T>(object script, string name)
    {
        // Only private or protected instance fields are found. A public field or a wrong name
        // makes GetField return null, and the call then throws NullReferenceException.
        return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
    }

    /// <summary>The live ship, as StageManager spawned it.</summary>
    public static GameObject Ship() { return GameObject.FindGameObjectWithTag("PlayerParent"); }

    /// <summary>A collider named as the scripts test it ("bulletsPlayer", "bulletsEnemy", "Wave").</summary>
    public static Collider2D Hit(string name) { return new GameObject(name).AddComponent<BoxCollider2D>(); }
}
