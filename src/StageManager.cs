using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using UnityEngine.UI;
using Facebook.Unity;

public class StageManager : MonoBehaviour {

    public Vector3 shipModelSpawn;
    public Transform _CharacterPool;
    public Transform _EndlessModeEnemyPool;

    public GameObject[] shipModel;
    public GameObject[] _enemyWaves;
    public GameObject[] bossModel;
    public GameObject[] envyObjects;

    public GameObject[] endlessModeEnemies_level01;
    public GameObject[] endlessModeEnemies_level02;
    public GameObject[] endlessModeEnemies_level03;

    public GameObject _GamePause;
    public GameObject warningCommander;
    public GameObject warningCommanderEndless;
    public GameObject warningBlinkingObjects;
    public GameObject firstRound;
    public GameObject background;
    public GameObject stageGO;


    public GameObject rightJoystick;
    public GameObject leftJoystick;
    public GameObject joystickButtons;

    public float endlessModeIntervalBetweenEnemySpawn;


    PLAYER_ShipGunControl psgc;
    PointsController pointsController;
    WaveController waveController;
    LifeController lifeController;
    MusicController musicController;
    PlayerHit playerHit;
    ScreenShake screenShake;
    EndlessModeEnemyPooling endlessModeEnemyPooling;
    PauseButtonJoystick pauseButtonJoystick;

    GameObject objectPool;
    GameObject ship;


    int nukes;
    int currentStage;
    int currentSubStage;
    int currentDifficultyLevel;
    int enemiesSpawned;
    int activeEnemies;

    int totalEnemiesSpawnedInEndlessMode;
    int totalEnemiesKilledInEndlessMode;
    int endlessmodeCurrentEnemies;
    int endlessModeMaxEnemies;

    int endlessMode;
    float stageTime = 1.0f; //Time in seconds for stage to change.
    float rand_x;   //Random on the x axis.
    float rand_y;   //Random on the y axis.

    float timeLeft = 5.0f;
    bool pauseControl;
    bool pauseRoutineBool;
    bool routineBool = true;
    bool endlessMessage02;
    bool endlessMessage03;
    bool shipWasDestroyed;
    bool addPointBool = true;

    void Awake()
    {
        pointsController = FindObjectOfType(typeof(PointsController)) as PointsController;
        lifeController = FindObjectOfType(typeof(LifeController)) as LifeController;
        musicController = FindObjectOfType(typeof(MusicController)) as MusicController;
        screenShake = FindObjectOfType(typeof(ScreenShake)) as ScreenShake;
        endlessModeEnemyPooling = gameObject.GetComponent<EndlessModeEnemyPooling>();

        pauseButtonJoystick = FindObjectOfType(typeof(PauseButtonJoystick)) as PauseButtonJoystick;



        Cursor.visible = false;
        // Makes sure the game runs at normal speed.
        Time.timeScale = 1f;

        // Number of nukes at the beginning of the game.
        nukes = 3;

        // It loads the difficulty level. Above 3 the game was won, and the next game starts over as
        // a new game (0).
        currentDifficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");
        if (currentDifficultyLevel > 3)
        {
            currentDifficultyLevel = 0;
        }

        // Every game starts at the first stage and sub stage.
        currentStage = 1;
        currentSubStage = 1;

        endlessMode = PlayerPrefs.GetInt("EndlessMode");

        PlayerPrefs.SetInt("CurrentStage", currentStage);
        PlayerPrefs.SetInt("CurrentSubStage", currentSubStage);

        // Difficulty 0 and 1 share the level 01 flags.
        if (currentDifficultyLevel == 0 || currentDifficultyLevel == 1)
        {
            PlayerPrefs.SetInt("HasLostLife_DifficultyLevel01", 0);
            PlayerPrefs.SetInt("HasUsedMissile_DifficultyLevel01", 0);
        }
        if (currentDifficultyLevel == 2)
        {
            PlayerPrefs.SetInt("HasLostLife_DifficultyLevel02", 0);
            PlayerPrefs.SetInt("HasUsedMissile_DifficultyLevel02", 0);
        }
        if (currentDifficultyLevel == 3)
        {
            PlayerPrefs.SetInt("HasLostLife_DifficultyLevel03", 0);
            PlayerPrefs.SetInt("HasUsedMissile_DifficultyLevel03", 0);
        }

        PlayerPrefs.SetInt("GameOverIsDone", 0);
        PlayerPrefs.SetInt("PlayerIsDead", 0);
        PlayerPrefs.SetInt("CurrentGunSet", 1);
        PlayerPrefs.SetInt("GunSetPoints", 0);

        if (PlayerPrefs.GetInt("EndlessMode") == 0)
        {
            // 0 means no difficulty was stored yet or the game was won, so 1 is written. The
            // currentDifficultyLevel field keeps the 0 set above.
            if (currentDifficultyLevel == 0)
            {
                //If no difficulty level was saved yet, it starts at the first one.
                ES2.Save<int>(1, "CurrentDifficultyLevel.txt");

                PlayerPrefs.SetInt("TotalLevelsPlayedWithShip01", 0);
                PlayerPrefs.SetInt("TotalLevelsPlayedWithShip02", 0);
                PlayerPrefs.SetInt("TotalLevelsPlayedWithShip03", 0);

                StartCoroutine(firstRoundMessage());
            }
            else if (ES2.Load<int>("CurrentDifficultyLevel.txt") == 1)
            {
                PlayerPrefs.SetInt("TotalLevelsPlayedWithShip01", 0);
                PlayerPrefs.SetInt("TotalLevelsPlayedWithShip02", 0);
                PlayerPrefs.SetInt("TotalLevelsPlayedWithShip03", 0);

                StartCoroutine(firstRoundMessage());

            }
            else
            {
                LoadStage();
            }

        }
        else if (PlayerPrefs.GetInt("EndlessMode") == 1)
        {
            StartCoroutine(EndlessModeBeginMessage());
            //for endless mode
            LoadEndlessLevel();
        }






    }

    //Listens if you hit the ESC button and then enables the pause menu.
    void Update()
    {
        InputDevice inputDevice = InputManager.ActiveDevice;

        //If there's keyboard input, joystick input or the pause button was pressed.
        if (Input.GetKeyDown(KeyCode.Escape) || inputDevice.CommandWasPressed || pauseButtonJoystick.ReturnIsPressed())
        {
            // System makes sure that nothing is interfering with the pause action.
            if (!routineBool && !pauseRoutineBool)
            {
                pauseButtonJoystick.ChangeIsPressed(false);
                StartCoroutine(pauseRoutine());
            }            
        }

        if (endlessMode == 1)
        {
            timeLeft -= Time.deltaTime;

            // Each endless kill resets the countdown to 5 seconds. Points are only flagged as
            // allowed while the countdown has not run out.
            if (timeLeft <= 0)
            {
                addPointBool = false;
            }
            else
            {
                addPointBool = true;
            }
        }



    }

    public void AddTimeToCountDown(float time)
    {
        timeLeft = time;
    }

    public bool ReturnAddPointBool()
    {
        return addPointBool;
    }

    //Pauses the game, or resumes it when it is already paused.
    IEnumerator pauseRoutine()
    {
        routineBool = true;

        // SpawnPlayer clears this flag. A pause asked for after the ship is destroyed waits until
        // a new ship exists.
        yield return new WaitUntil(() => shipWasDestroyed == false);

        PlayerNukeController pnc = FindObjectOfType(typeof(PlayerNukeController)) as PlayerNukeController;

        // There is no pause
        if (!pauseControl)
        {
            pnc = FindObjectOfType(typeof(PlayerNukeController)) as PlayerNukeController;
            pnc.enabled = false;


            joystickButtons.SetActive(true);
            rightJoystick.SetActive(false);
            // Avoids double click.
            pauseControl = true;
            // Shows the pause menu.
            _GamePause.SetActive(true);
            // Nearly stops the game time.
            Time.timeScale = 0.0001f;
            // Pause the music.
            musicController.Pause();
            //Stop the screenshake effect.
            screenShake.StopShake();
            LeanTween.pauseAll();
            // It executes in a minimum time to make sure there is no parallel actions.
            yield return new WaitForSeconds(0.00005f);
            // Release until a possible new click.
            routineBool = false;


        }
        else if (pauseControl)
        {
            pnc = FindObjectOfType(typeof(PlayerNukeController)) as PlayerNukeController;

            pnc.enabled = true;

            joystickButtons.SetActive(false);
            rightJoystick.SetActive(true);
            // Avoids double click.
            pauseControl = false;
            // Hides the pause menu.
           
            _GamePause.SetActive(false);
            // Restores the game time.
            Time.timeScale = 1.0f;
            // Resume the music from where it was left.
            musicController.UnPause();
            LeanTween.resumeAll();
            // It executes in a minimum time to make sure there is no parallel actions.
            yield return new WaitForSeconds(0.5f);
            // Release until a possible new click.
            routineBool = false;

        }
    }

    //Blocks the pause action.
    public void ChangePauseRoutineBool()
    {
        pauseRoutineBool = true;
    }

    IEnumerator setBoolFalsePause()
    {
        // And give it time for the player to adapt to the game play.
        yield return new WaitForSeconds(1.0f);
        routineBool = false;
    }

    /// <summary>
    /// This blocks pause 0.5 seconds after the call and frees it 1 second later, 1.5 seconds in
    /// all.
    /// </summary>
    IEnumerator setBoolTruePause()
    {
        // And give it time for the player to adapt to the game play.
        yield return new WaitForSeconds(0.5f);
        routineBool = true;
        StartCoroutine(setBoolFalsePause());

    }

    public int ReturnNukes()
    {
        return nukes;

    }//End of the ReturnNukes method.
    public void RemoveNukes()
    {
        nukes--;

    }//End of the RemoveNukes method.
    public void AddNukes()
    {
        nukes++;

    }//End of the AddNukes method.
    public int ReturnLevel()
    {
        return currentStage;

    }//End of the ReturnLevel method.
    public int ReturnSubLevel()
    {
        return currentSubStage;

    }//End of the ReturnSubLevel method.
    public int ReturnDanger()
    {
        return ES2.Load<int>("CurrentDifficultyLevel.txt");

    }//End of the ReturnDanger method.


    //This looks to see if there are still enemy ships on the game board.
    public int CheckEnemies ()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
        return enemies.Length;

    }//End of the CheckEnemies method;
    
    /// <summary>
    /// Only saved difficulties 1-3 spawn a boss, using bossModel[0] to [2]. Any other value spawns
    /// none.
    /// </summary>
    IEnumerator SpawnBossAfterXSeconds (float seconds)
    {
        yield return new WaitForSeconds(seconds);

        if (ReturnDanger() == 1)
        {
            GameObject boss = Instantiate(bossModel[0], new Vector2(0, 0), Quaternion.identity);
            boss.transform.SetParent(_CharacterPool);
        }
        else if(ReturnDanger() == 2)
        {
            GameObject boss = Instantiate(bossModel[1], new Vector2(0, 0), Quaternion.identity);
            boss.transform.SetParent(_CharacterPool);
        }
        else if (ReturnDanger() == 3)
        {
            GameObject boss = Instantiate(bossModel[2], new Vector2(0, 0), Quaternion.identity);
            boss.transform.SetParent(_CharacterPool);
        }

    }//End of the SpawnBossAfterXSeconds method.   
    
    IEnumerator WaitXSecondsBoss(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        SpawnBoss();

    }//End of the WaitXSecondsBoss method.   

    void LoadStage() 
    {
        // A life is added on reaching stages 2 and 3, but not at the start.
        if (currentStage != 1)
        {
            lifeController.AddLife();
        }

        StartCoroutine(BuildStage ());
    }//End of the LoadStage method.   

    IEnumerator BuildStage()
    {



        currentSubStage = 1;
        PlayerPrefs.SetInt("CurrentSubStage", currentSubStage);

        // Waiting one frame lets objects destroyed during the stage change disappear before the
        // next wave is built.
        yield return new WaitForEndOfFrame();

        LoadSubStage();

    }//End of the BuildStage method. 

    void LoadSubStage() 
    {
        pauseRoutineBool = true; 

        StartCoroutine(pointsController.PointsAnimation());

        StartCoroutine (_BuildSubStage ());
    }

    IEnumerator _BuildSubStage ()
    {
        Debug.Log ("LoadStage: " + currentStage + " Substage: " + currentSubStage);

        // The wave index follows (difficulty - 1) * 9 + (stage - 1) * 3 + (sub stage - 1). For
        // example, difficulty 2, stage 3, sub stage 2 uses _enemyWaves[16], so the array must hold
        // 27 waves in that order. Sub stage 4 spawns no wave and only gives gun points. Any other
        // saved difficulty spawns nothing.
        if (ES2.Load<int>("CurrentDifficultyLevel.txt") == 1)
        {
            if (currentStage == 1)
            {
                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[0], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[1], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[2], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
            else if (currentStage == 2)
            {
                // In stages 2 and 3 every sub stage gets 20 points. From sub stage 2 on, it also
                // gets the 10 points added in its own branch.
                AddPointsToGuns(20);



                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[3], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[4], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[5], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 4)
                {

                    AddPointsToGuns(10);
                }


            }
            else if (currentStage == 3)
            {
                AddPointsToGuns(20);

                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[6], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[7], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[8], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
        }
        else if (ES2.Load<int>("CurrentDifficultyLevel.txt") == 2)
        {
            if (currentStage == 1)
            {
                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[9], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[10], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[11], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
            else if (currentStage == 2)
            {

                AddPointsToGuns(20);

                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[12], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[13], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[14], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
            else if (currentStage == 3)
            {
                AddPointsToGuns(20);

                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[15], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[16], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[17], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
        }
        else if (ES2.Load<int>("CurrentDifficultyLevel.txt") == 3)
        {
            if (currentStage == 1)
            {
                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[18], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[19], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[20], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);
                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
            else if (currentStage == 2)
            {
                AddPointsToGuns(20);

                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[21], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[22], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[23], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
            else if (currentStage == 3)
            {
                AddPointsToGuns(20);

                if (currentSubStage == 1)
                {
                    GameObject wave = Instantiate(_enemyWaves[24], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 2)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[25], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 3)
                {
                    AddPointsToGuns(10);

                    GameObject wave = Instantiate(_enemyWaves[26], Vector3.zero, Quaternion.identity);
                    wave.transform.SetParent(_CharacterPool);

                }
                else if (currentSubStage == 4)
                {
                    AddPointsToGuns(10);
                }
            }
        }



        //Gives it time to finish the actions on the game board.
        yield return new WaitForSeconds(2.0f);

        // Pause is allowed again 2 seconds after the wave spawns, just before the player appears.
        pauseRoutineBool = false;

        SpawnPlayer();

        //Sets a time for the player to feel comfortable with the spaceship settings.
        yield return new WaitForSeconds(1.0f);

        //Blocks the pause action for a short moment.
        StartCoroutine(setBoolTruePause());


        //Searches for the component in the game board...
        while(waveController == null)
        {
            waveController = FindObjectOfType(typeof(WaveController)) as WaveController;
        }

            //...and activates the methods in it.
            activeEnemies = 1 + currentSubStage;
            // Stage pacing shortens as difficulty and stage rise. With difficulty 2 at stage 3
            // this gives 1.5 - (0.2 + 0.3) = 1.0 seconds; at difficulty 3, stage 3 it is 0.9. When
            // a new game started, the field is still 0 here, so stage 1 gives 1.4.
            stageTime = 1.5f - ((currentDifficultyLevel * 0.1f) + (currentStage * 0.1f));
            Debug.Log("Stage time equals = " + stageTime);
            waveController.SetMaxEnemies(activeEnemies);
            waveController.ActiveEnemies(stageTime);

    }//End of the _BuildSubStage method.  

    public void ChangeSubLevel ()
    {
        currentSubStage = PlayerPrefs.GetInt("CurrentSubStage");
        currentSubStage++;

        PlayerPrefs.SetInt("CurrentSubStage", currentSubStage);

        if (currentStage != 1 || currentStage != 4)
        {
            DestroyShip();
        }

        // Sub stages 1-3 load waves. The step to 4 shows the boss warning, and SpawnBoss follows
        // from there.
        if (currentSubStage <= 3)
        {
            LoadSubStage();
        }
        else
        {
            // There's the message of boss appearence.
            StartCoroutine (showMessage ()); 
        }

    }//End of the ChangeSubLevel method.  

    public void ChangeLevel ()
    {
        currentSubStage = 1;

        PlayerPrefs.SetInt("CurrentSubStage", currentSubStage);

        currentStage++;

        PlayerPrefs.SetInt("CurrentStage", currentStage);

        // Going past stage 3 finishes the difficulty level.
        if (currentStage <= 3)
        {   
            LoadStage();
        }
        else
        {         
            ChangeDifficultyLevel ();
        }

    }//End of the ChangeLevel method. 

    public void AddOneToPlayedWithShip01()
    {
        int total = PlayerPrefs.GetInt("TotalLevelsPlayedWithShip01");
        total += 1;
        PlayerPrefs.SetInt("TotalLevelsPlayedWithShip01", total);
    }

    public void AddOneToPlayedWithShip02()
    {
        int total = PlayerPrefs.GetInt("TotalLevelsPlayedWithShip02");
        total += 1;
        PlayerPrefs.SetInt("TotalLevelsPlayedWithShip02", total);
    }

    public void AddOneToPlayedWithShip03()
    {
        int total = PlayerPrefs.GetInt("TotalLevelsPlayedWithShip03");
        total += 1;
        PlayerPrefs.SetInt("TotalLevelsPlayedWithShip03", total);
    }

    public void ChangeDifficultyLevel () 
    {
        //Adds one level played with the chosen ship (inside PlayerPrefs).
        if (PlayerPrefs.GetInt("ShipChoose") == 1)
        {
            AddOneToPlayedWithShip01();
        }
        else if (PlayerPrefs.GetInt("ShipChoose") == 2)
        {
            AddOneToPlayedWithShip02();
        }
        else if (PlayerPrefs.GetInt("ShipChoose") == 3)
        {
            AddOneToPlayedWithShip03();
        }



        int difficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");

        // Marks the won level's achievements; the index map is in SteamAchievements.Update.
        SteamAchievements steamAchievements = FindObjectOfType(typeof(SteamAchievements)) as SteamAchievements;

        if (steamAchievements != null)
        {
            // 6 for level 1, 7 for level 2, 0 when level 3 ends the game.
            steamAchievements.ChangeAchievementsBoolean(difficultyLevel == 3 ? 0 : difficultyLevel + 5);

            if (PlayerPrefs.GetInt("HasLostLife_DifficultyLevel0" + difficultyLevel) == 0)
            {
                steamAchievements.ChangeAchievementsBoolean(4);
            }

            if (PlayerPrefs.GetInt("HasUsedMissile_DifficultyLevel0" + difficultyLevel) == 0)
            {
                steamAchievements.ChangeAchievementsBoolean(5);
            }

            // 1 to 3 once the chosen ship has won three levels.
            if (PlayerPrefs.GetInt("TotalLevelsPlayedWithShip0" + PlayerPrefs.GetInt("ShipChoose")) >= 3)
            {
                steamAchievements.ChangeAchievementsBoolean(PlayerPrefs.GetInt("ShipChoose"));
            }
        }

        difficultyLevel++;
        ES2.Save<int>(difficultyLevel, "CurrentDifficultyLevel.txt");


        // Difficulty 4 is reached only after clearing level 3, which ends the game.
        if (difficultyLevel == 4)
        {
            //The game: fading to black and return to the menu scene.
            StartCoroutine(FinalWinFade());
        }
        else
        {
            //The game: fading to black and return to the menu scene (next level intro scene).
            StartCoroutine (NormalWinFade ());
        }


    }//End of the ChangeDifficultyLevel method.

    IEnumerator NormalWinFade()
    {
        MeshRenderer mr = stageGO.GetComponent<MeshRenderer>();

        if (mr != null)
        {
            mr.enabled = false;
        }
        
        background.SetActive(true);

        musicController.CallFadeOutGameOver();
        LeanTween.alpha(background, 1.0f, 1.5f);
        yield return new WaitForSeconds(2f);

        // MenuAreaTransition is 1 if the game was already finished before, and 2 otherwise.
        if (ES2.Load<int>("HasEndedTheGame.txt") == 1)
        {
            PlayerPrefs.SetInt("MenuAreaTransition", 1);
            
        }
        else
        {
            PlayerPrefs.SetInt("MenuAreaTransition", 2);
        }

        SceneManager.LoadScene("menu");
    }

    IEnumerator FinalWinFade()
    {
        MeshRenderer mr = stageGO.GetComponent<MeshRenderer>();

        if (mr != null)
        {
            mr.enabled = false;
        }

        background.SetActive(true);

        musicController.CallFadeOutGameOver();
        LeanTween.alpha(background, 1.0f, 1.5f);
        yield return new WaitForSeconds(2f);

        //The game was already won at least once.
        if (ES2.Load<int>("HasEndedTheGame.txt") == 1)
        {
            PlayerPrefs.SetInt("MenuAreaTransition", 1);
        }
        else 
        {
            
            // The first full win stores the flag, so later wins take the branch above.
            ES2.Save<int>(1, "HasEndedTheGame.txt");
            PlayerPrefs.SetInt("MenuAreaTransition", 2);
        }
            
        
        SceneManager.LoadScene("menu");
    }

    public void AddPointsToGuns (int pp)
    {
        if (psgc == null)
        {
            psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;
        }

        if (psgc != null)
        {
            psgc.AddPoints(pp);
        }       

    }//End of the AddPointsToGun method. 
    
    //Destroys the ship and explodes it.
    public void DestroyShip ()
    {
        //If there is a ship in the game board. 
        if (ship != null)
        {
            //Choose -among the ship explosions selected before- two possibilitites,,,
            if (PlayerPrefs.GetInt("PlayerHitExplosion") == 1)
            {
                // PlayerHitExplosion 1 uses envyObjects[1], and any other value uses
                // envyObjects[0].
                GameObject shipexp = Instantiate(envyObjects[1], ship.transform.position, Quaternion.identity);
                shipexp.transform.SetParent(_CharacterPool);
            }
            else
            {
                GameObject shipexp = Instantiate(envyObjects[0], ship.transform.position, Quaternion.identity);
                shipexp.transform.SetParent(_CharacterPool);
            }

            //...and it explodes and destroys it.
            Destroy(ship);
            shipWasDestroyed = true;
            // The cached gun control is cleared so the next AddPointsToGuns or SpawnPlayer picks
            // up the new ship's component.
            psgc = null;
        }
        
        // A second object tagged PlayerParent, if any, is removed too. This leaves ship holding a
        // destroyed reference until SpawnPlayer reassigns it.
        ship = GameObject.FindGameObjectWithTag("PlayerParent");

        if (ship != null)
        {
            Destroy(ship);
        }

    }//End of the DestroyShip method. 

    //Spawns the boss.
    public void SpawnBoss ()
    {
        //If there are no enemies left, spawns the boss.
        if (CheckEnemies() == 0)
        {
            SpawnPlayer();
            StartCoroutine(SpawnBossAfterXSeconds(1.0f ));
        }
        else//...or gives time to them being destroyed.
        {
            StartCoroutine (WaitXSecondsBoss(1));
        }

    }//End of the SpawnBoss method. 

    //Shows the "Warning, Commander. Incoming Boss" message.
    IEnumerator showMessage ()
    {
        //There is a delay before the signals start.
        yield return new WaitForSeconds(0.25f);

        //Activates and deactivates the warning lights to make them blink.
        bool warningActivation = true;
        warningCommander.SetActive(true);                
       
        // Four steps of 0.25 seconds blink the lights on, off, on, off over 1 second before they
        // are shown steady.
        for (int i = 0; i < 4; i++)
        {
            warningBlinkingObjects.SetActive(warningActivation);

            //Switches it for the next time.
            warningActivation = !warningActivation; 

            yield return new WaitForSeconds(0.25f);
        }

        // Activates both the message and the light bars.
        warningCommander.SetActive(true);
        warningBlinkingObjects.SetActive(true);

        yield return new WaitForSeconds(2.5f);

        //Deactivates both the message and the light bars.
        warningCommander.SetActive(false);
        warningBlinkingObjects.SetActive(false);

        SpawnBoss(); 
    }
   
    // Shows the first round message and then loads the stage.
    IEnumerator firstRoundMessage()
    {

        if (musicController == null)
        {
            musicController = FindObjectOfType(typeof(MusicController)) as MusicController;
        }

        //Shows the first round message.
        firstRound.SetActive(true);


        yield return new WaitForSeconds(2.9f);

        // The stage starts 0.1 seconds before the first round message is hidden.
        LoadStage();

        yield return new WaitForSeconds(0.1f);

        //Hides the first round message.
        firstRound.SetActive(false);

    }//End of the firstRoundMessage method.

    public void CallPauseRoutine()
    {
        // This toggles without checking routineBool, unlike the key path in Update.
        StartCoroutine(pauseRoutine());
    }

    public void CallPauseRoutineForSteamOverlay()
    {
        // This only pauses and never resumes, so an overlay opening during a pause does not
        // unpause the game.
        if (pauseControl == false)
        {
            StartCoroutine(pauseRoutine());
        }        
    }

    //It respawns the player when it is eliminated.
    public void WaitAndRespawn ()
    {
        // No respawn once the game over has run.
        if (PlayerPrefs.GetInt("GameOverIsDone") != 1)
        {
            StartCoroutine(Respawn());
        }

    }//End of the WaitAndRespawn method.

    //Coroutine for the Respawn method.
    IEnumerator Respawn()
    {

        yield return new WaitForSeconds(1.5f);

        ship = GameObject.FindGameObjectWithTag("PlayerParent");

        if (ship != null)
        {
            Destroy(ship);
        }


        SpawnPlayer();


        playerHit = FindObjectOfType(typeof(PlayerHit)) as PlayerHit;

        if (playerHit != null)
        {
            // The new ship cannot be hit while it settles in.
            playerHit.DeactiveBoxCollider();
        }


        PlayerPrefs.SetInt("PlayerIsDead", 0);

        yield return new WaitForSeconds(1.5f);

        // Time is restored 1.5 seconds after the respawn. The collider stays off for 2.5 seconds
        // in all.
        Time.timeScale = 1.0f;

        yield return new WaitForSeconds(1.0f);

        if (playerHit != null)
        {
            playerHit.ActiveBoxCollider();
        }



    }//End of the Respawn method.

    //It spawns the player according to the ship chosen.
    public void SpawnPlayer ()
    {
        // Removes any player still active.
        GameObject[] allActivePlayers = GameObject.FindGameObjectsWithTag("Player");

        // Destroy takes effect at the end of the frame, so the old objects still exist while the
        // new ship is spawned.
        if (allActivePlayers.Length > 0)
        {
            for (int i = 0; i < allActivePlayers.Length; i++)
            {
                Destroy(allActivePlayers[i]);
            }
        }

        if (PlayerPrefs.GetInt("ShipChoose") == 1)
        {
            // shipModel must hold three prefabs in ShipChoose order 1-3.
            GameObject prefab_ship = Instantiate(shipModel[0], shipModelSpawn, Quaternion.identity);
            prefab_ship.transform.SetParent(_CharacterPool);
            ship = prefab_ship;
        }
        else if (PlayerPrefs.GetInt("ShipChoose") == 2)
        {
            GameObject prefab_ship = Instantiate(shipModel[1], shipModelSpawn, Quaternion.identity);
            prefab_ship.transform.SetParent(_CharacterPool);
            ship = prefab_ship;
        }
        else if (PlayerPrefs.GetInt("ShipChoose") == 3)
        {
            GameObject prefab_ship = Instantiate(shipModel[2], shipModelSpawn, Quaternion.identity);
            prefab_ship.transform.SetParent(_CharacterPool);
            ship = prefab_ship;
        }
        
        // If ShipChoose is not 1-3, the ship is looked up by tag instead. This loop spins within
        // one frame and never returns if nothing tagged PlayerParent exists.
        while (ship == null)
        {
            ship = GameObject.FindGameObjectWithTag("PlayerParent");
        }

        //Find the ship gun control.
        while (psgc == null)
        {
            psgc = ship.GetComponent<PLAYER_ShipGunControl>();
        }

        shipWasDestroyed = false;

    }//End of the SpawnPlayer method.

    //////////////END OF THE CAMPAIGN MODE CODES//////////////

    //////CODES ONLY USED WHEN THERE'S AN ENDLESS, ONGOING MODE

    public void AddTotalEnemiesKilledInEndlessMode ()
    {
        // Each kill gives the point countdown another 5 seconds.
        AddTimeToCountDown(5.0f);
        totalEnemiesKilledInEndlessMode++;
    }

    public int ReturnTotalEnemiesKilledInEndlessMode ()
    {
        return totalEnemiesKilledInEndlessMode;
    }

    //Called in the beginning of the endless mode. It shows the first round message.
    IEnumerator EndlessModeBeginMessage()
    {
        if (musicController == null)
        {
            musicController = FindObjectOfType(typeof(MusicController)) as MusicController;
        }

        firstRound.SetActive(true);


        yield return new WaitForSeconds(2.5f);

        firstRound.SetActive(false);
    }//End of the EndlessModeBeginMessage method.

    //Loads the endless mode.
    void LoadEndlessLevel()
    {        
        StartCoroutine(EndlessModeSpawnPlayer());
    }//End of the LoadEndlessLevel method.

    //Spawns the player in the endless mode.
    IEnumerator EndlessModeSpawnPlayer()
    {
        // Pooling is enabled before the 2.75 second delay, so it is ready when the first enemy
        // spawns.
        endlessModeEnemyPooling.enabled = true;

        yield return new WaitForSeconds(2.75f);

        SpawnPlayer();
        StartCoroutine(setBoolTruePause());
        StartCoroutine(EndlessLevel_SpawnEnemies());
    }

    //Spawn enemies on the endless mode.
    IEnumerator EndlessLevel_SpawnEnemies()
    {
        //If the interval is one second or more, makes it a little shorter each time.
        //Each time, a new enemy is spawned.
        if (endlessModeIntervalBetweenEnemySpawn >= 1)
        {
            // The interval drops by 0.01 on every spawn while it is 1 or more, so a start of 2.0
            // reaches about 1.0 after 100 spawns. Below that it swings between 0.99 and 1.0,
            // because a value under 1 is reset to 1 on the next call.
            endlessModeIntervalBetweenEnemySpawn -= 0.01f;
        }
        else if (endlessModeIntervalBetweenEnemySpawn < 1)
        {
            //Stays at 1.
            endlessModeIntervalBetweenEnemySpawn = 1;
        }


        //Actual spawning.
        yield return new WaitForSeconds(endlessModeIntervalBetweenEnemySpawn);

        //Instantiating endless mode enemies 
        InstantiateEndlessModeEnemy();
    }//End of the EndlessLevel_SpawnEnemies method.

    void InstantiateEndlessModeEnemy()
    {
        endlessModeMaxEnemies = 3;

        // The counter is raised whenever it is 3 or less, so up to 4 enemies can be counted at
        // once. It only drops through RemoveEnemyCountEndlessMode, so each spawned enemy must
        // report its removal or spawning stops for good.
        if (endlessmodeCurrentEnemies <= endlessModeMaxEnemies)
        {
            //Counts the new enemy.
            endlessmodeCurrentEnemies++;

            StartCoroutine(EndlessModeSpawnRoutine());
        }
        else
        {
            StartCoroutine(WaitAndRetryEndlessMode());
        }
    }//End of the InstantiateEndlessModeEnemy method.

    IEnumerator EndlessModeSpawnRoutine()
    {
        // Generate random range. Kept inside the viewport
        float endlessMode_randomX = Random.Range(0.3f, 0.7f);
        float endlessMode_randomY = Random.Range(0.2f, 0.8f);

        float endlessMode_randomRotation = 45.0f;

        Vector3 endlessMode_Position = new Vector3(endlessMode_randomX, endlessMode_randomY, 60.0f);
        // The z value of 60 sets the depth from the camera, so the world point lands on the play
        // plane only at that distance.
        endlessMode_Position = Camera.main.ViewportToWorldPoint(endlessMode_Position);

        //Waits until the player is active.
        yield return new WaitUntil(() => ship != null);

        Sounds.PlaySound(SoundsGame.sonar);


        GameObject enemyClone;
        // Spawn tiers by running total: spawns 0-14 use the level 01 pool, 15-29 the level 02
        // pool, and 30 on the level 03 pool. Each pool must be non-empty once reached.
        if (totalEnemiesSpawnedInEndlessMode < 15)
        {
            enemyClone = Instantiate(endlessModeEnemies_level01[UnityEngine.Random.Range(0, endlessModeEnemies_level01.Length)], endlessMode_Position, Quaternion.Euler(new Vector3(0f, 0f, endlessMode_randomRotation)));

            totalEnemiesSpawnedInEndlessMode += 1;

        }
        else if (totalEnemiesSpawnedInEndlessMode >= 15 && totalEnemiesSpawnedInEndlessMode < 30)
        {
            enemyClone = Instantiate(endlessModeEnemies_level02[UnityEngine.Random.Range(0, endlessModeEnemies_level02.Length)], endlessMode_Position, Quaternion.Euler(new Vector3(0f, 0f, endlessMode_randomRotation)));

            totalEnemiesSpawnedInEndlessMode += 1;

        }
        else
        {
            enemyClone = Instantiate(endlessModeEnemies_level03[UnityEngine.Random.Range(0, endlessModeEnemies_level03.Length)], endlessMode_Position, Quaternion.Euler(new Vector3(0f, 0f, endlessMode_randomRotation)));

            totalEnemiesSpawnedInEndlessMode += 1;
        }

        // Each spawn schedules the next one, so the endless loop is a single chain. It ends only
        // if a coroutine is stopped or this object is disabled.
        StartCoroutine(EndlessLevel_SpawnEnemies());
    }

    IEnumerator WaitAndRetryEndlessMode()
    {
        yield return new WaitForSeconds(1.0f);
        InstantiateEndlessModeEnemy();

    }//End of the WaitAndRetryEndlessMode method. 

    public void RemoveEnemyCountEndlessMode()
    {
        endlessmodeCurrentEnemies--;
    }
}
