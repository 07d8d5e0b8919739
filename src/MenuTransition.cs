/*
 * Switches the menu scene between its panels and starts the game scene. Each public ChangeXToY
 * method logs its name and starts ChangeMenu with a numeric code. ChangeMenu covers the screen
 * with a faded overlay, hides all buttons and panels, shows the target panel, fades the overlay
 * out and reactivates every button. Start restores normal time and picks the first panel from the
 * saved "MenuAreaTransition" value. ChangeChooseToInGame and ChangeStageSelectToInGame lead either
 * to a one-time power demonstration for the chosen ship or to the instructions screen. LoadLevel
 * then loads build index 2 in the background while the music fades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuTransition : MonoBehaviour
{
    public GameObject mainMenu,
                      settings,
                      playerchoose,
                      stageSelection,
                      powerDemonstration,
                      gameMode,
                      transition,
                      instructions,
                      sucessMessage,
                      credits,
                      click,
                      loadingText;

    public GameObject[] buttons,
                                 props;

    public Camera mainCamera;

    /// <summary>
    /// LoadLevel proceeds only while this is true and clears it; nothing in this class sets it back
    /// to true.
    /// </summary>
    public bool canClick;

    /// <summary>
    /// Set by the two ...ToInGame methods so that repeated presses start only one path;
    /// ChooseInstructions clears it.
    /// </summary>
    private bool isDone = false;

    //Scripts    
    private MusicController musicController;

    void Start()
    {        
        musicController = FindObjectOfType(typeof(MusicController)) as MusicController;
        // The waits in this class use scaled time, so a time scale left low by an earlier scene,
        // such as the 0.1 that LifeController sets before game over, would stretch every
        // transition.
        Time.timeScale = 1;
        CheckMenuAreaTransition();
        
        for(int i=0; i<buttons.Length; i++)
        {
            buttons[i].SetActive(true);
        }
    }

    void CheckMenuAreaTransition()
    {
        // A missing key reads as 0, so a first launch opens the main menu. Values other than 0, 1
        // and 2 leave every panel as the scene has it.
        if (PlayerPrefs.GetInt("MenuAreaTransition") == 0)
            PrepareAreaOne();
        else if (PlayerPrefs.GetInt("MenuAreaTransition") == 1)
            PrepareAreaTwo();
        else if (PlayerPrefs.GetInt("MenuAreaTransition") == 2)
            PrepareAreaThree();
    }
    /// <summary>
    /// Each Prepare method activates one panel and hides the other eight it knows of; transition,
    /// click and loadingText are left alone.
    /// </summary>
    void PrepareAreaOne()
    {
        mainMenu.SetActive(true);
        credits.SetActive(false);
        gameMode.SetActive(false);
        settings.SetActive(false);
        instructions.SetActive(false);
        playerchoose.SetActive(false);
        sucessMessage.SetActive(false);
        stageSelection.SetActive(false);
        powerDemonstration.SetActive(false);
    }
    void PrepareAreaTwo()
    {
        playerchoose.SetActive(true);
        credits.SetActive(false);
        gameMode.SetActive(false);
        mainMenu.SetActive(false);
        settings.SetActive(false);
        instructions.SetActive(false);
        sucessMessage.SetActive(false);
        stageSelection.SetActive(false);
        powerDemonstration.SetActive(false);
    }
    void PrepareAreaThree()
    {
        sucessMessage.SetActive(true);
        credits.SetActive(false);
        gameMode.SetActive(false);
        mainMenu.SetActive(false);
        settings.SetActive(false);
        instructions.SetActive(false);
        playerchoose.SetActive(false);
        stageSelection.SetActive(false);
        powerDemonstration.SetActive(false);
    }

    public void ChangeMainToSettings()
    {
        Debug.Log("ChangeMainToSettings");
        StartCoroutine(ChangeMenu(1));
    }

    public void ChangeSettingsToMain()
    {
        Debug.Log("ChangeSettingsToMain");
        StartCoroutine(ChangeMenu(2));
    }

    public void ChangeMainToChoose()
    {
        Debug.Log("ChangeMainToChoose");
        StartCoroutine(ChangeMenu(3));
    }

    public void ChangeMainToCredits()
    {
        Debug.Log("ChangeMainToCredits");
        StartCoroutine(ChangeMenu(4));
    }

    public void ChangeCreditsToMain()
    {
        Debug.Log("ChangeCreditsToMain");
        StartCoroutine(ChangeMenu(5));
    }

    public void ChangeChooseToMain()
    {
        Debug.Log("ChangeChooseToMain");
        StartCoroutine(ChangeMenu(6));
    }

    public void ChangeShowPowerToInGame()
    {
        Debug.Log("ChangeShowPowerToInGame");
        StartCoroutine(ChangeMenu(8));
    }

    public void ChangeChooseToStageSelect()
    {
        Debug.Log("ChangeChooseToStageSelect");
        StartCoroutine(ChangeMenu(9));
    }

    public void ChangeChooseToShowPower()
    {
        Debug.Log("ChangeChooseToShowPower");
        StartCoroutine(ChangeMenu(10));
    }

    public void ChangeStageSelectToChoose()
    {
        Debug.Log("ChangeStageSelectToChoose");
        StartCoroutine(ChangeMenu(11));
    }

    public void ChangeMainToGameMode()
    {
        Debug.Log("ChangeMainToGameMode");
        StartCoroutine(ChangeMenu(12));
    }

    public void ChangeGameModeToPlayerChoose()
    {
        Debug.Log("ChangeGameModeToPlayerChoose");
        StartCoroutine(ChangeMenu(13));
    }

    public void ChangePlayerChooseToGameMode()
    {
        Debug.Log("ChangePlayerChooseToGameMode");
        StartCoroutine(ChangeMenu(14));
    }

    public void ChangeGameModeToMain()
    {
        Debug.Log("ChangeGameModeToMain");
        StartCoroutine(ChangeMenu(15));
    }
    
    IEnumerator ChangeMenu(int changeOption)
    {
        transition.SetActive(true);
        // The overlay fades to opaque in 0.15 s and the swap below waits 0.3 s, so panels change
        // only while they are covered.
        LeanTween.alpha(transition, 1, 0.15f);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(false);
        }

        yield return new WaitForSeconds(.3f);      

        // Every panel except instructions is hidden here, so each case needs to turn on only its
        // target.
        mainMenu.SetActive(false);
        playerchoose.SetActive(false);
        sucessMessage.SetActive(false);
        stageSelection.SetActive(false);
        gameMode.SetActive(false);
        credits.SetActive(false);
        settings.SetActive(false);
        powerDemonstration.SetActive(false);


        // Codes run from 1 to 15 with no 7, and an unknown code leaves every panel hidden. buttons
        // needs at least six entries because index 5 is used.
        switch (changeOption)
        {
            //case: "Change: " Main -> Settings
            case 1:
                settings.SetActive(true);
                buttons[1].SetActive(true);
                break;
            //case: "Change: " Settings -> Main
            case 2:
                mainMenu.SetActive(true);
                buttons[0].SetActive(true);
                break;
            //case: "Change: " Main -> Choose
            case 3:
                playerchoose.SetActive(true);
                buttons[2].SetActive(true);
                break;
            //case: "Change: " Main -> Credits
            case 4:
                // Credits and the power demonstration turn on no button here. The loop at the end
                // reactivates every button anyway, so the per-case buttons matter only during the
                // 0.3 s fade-out.
                credits.SetActive(true);
                break;
            //case: "Change: " Credits -> Main       
            case 5:
                mainMenu.SetActive(true);
                buttons[0].SetActive(true);
                break;
            //case: "Change: " Choose -> Main       
            case 6:
                mainMenu.SetActive(true);
                buttons[0].SetActive(true);
                break;
            //case: "Change: " ShowPower -> InGame
            case 8:
            // Same path as choosing a ship whose demonstration was already seen: the panels are
            // hidden and the instructions appear after 0.8 s.
            StartCoroutine(ChooseInstructions());
            break;
            //case: "Change: " Choose -> StageSelect
            case 9:
                stageSelection.SetActive(true);
                buttons[3].SetActive(true);
                break;
            //case: "Change: " Choose -> ShowPower
            case 10:
                powerDemonstration.SetActive(true);
                break;
            //case: "Change: " StageSelect -> Choose
            case 11:
                playerchoose.SetActive(true);
                buttons[2].SetActive(true);
                break;
            //case: "Change: " Main-> GameMode
            case 12:
                buttons[4].SetActive(true);
                gameMode.SetActive(true);
                break;
            //case: "Change: " GameMode -> GameModeChoose
            case 13:
                buttons[2].SetActive(true);
                playerchoose.SetActive(true);
                break;
            //case: "Change: " GameModeChoose -> GameMode
            case 14:
                buttons[5].SetActive(true);
                gameMode.SetActive(true);
                break;
            //case: "Change: " GameMode -> Main
            case 15:
                mainMenu.SetActive(true);
                buttons[0].SetActive(true);
                break;
        }

        LeanTween.alpha(transition, 0, 0.15f);
        yield return new WaitForSeconds(.3f);

        transition.SetActive(false);
        // Turns on all buttons, not only those belonging to the new panel.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(true);
        }
    }


    public void ChangeChooseToInGame()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // These fades start on every press, even when isDone blocks the rest.
            LeanTween.alpha(buttons[i], 0, 0.5f);
        }

        for (int i = 0; i < props.Length; i++ )
        {
            LeanTween.alpha(props[i], 0, 0.5f);
        }

        if (!isDone)
        {
            isDone = true;

            // ShipChoose 1 to 3 selects that ship's saved flag, and a flag of 0 means its
            // demonstration has not been shown. The flag is saved as 1 before the demonstration
            // starts, so each ship shows it once. For any other ShipChoose value, only the fades
            // and isDone change.
            if (PlayerPrefs.GetInt("ShipChoose") == 1)
            {
                if (ES2.Load<int>("Ship01PowerShow.txt") == 0)
                {
                    ES2.Save(1, "Ship01PowerShow.txt");
                    ChangeChooseToShowPower();
                }
                else
                {
                    StartCoroutine(ChooseInstructions());
                }
            }
            else if (PlayerPrefs.GetInt("ShipChoose") == 2)
            {
                if (ES2.Load<int>("Ship02PowerShow.txt") == 0)
                {
                    ES2.Save(1, "Ship02PowerShow.txt");
                    ChangeChooseToShowPower();
                }
                else
                {
                    StartCoroutine(ChooseInstructions());
                }

            }
            else if (PlayerPrefs.GetInt("ShipChoose") == 3)
            {
                if (ES2.Load<int>("Ship03PowerShow.txt") == 0)
                {
                    ES2.Save(1, "Ship03PowerShow.txt");
                    ChangeChooseToShowPower();
                }
                else
                {
                    StartCoroutine(ChooseInstructions());
                }
            }
            
        }
    }

    public void ChangeStageSelectToInGame()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            LeanTween.alpha(buttons[i], 0, 0.5f);
        }

        for (int i = 0; i < props.Length; i++)
        {
            LeanTween.alpha(props[i], 0, 0.5f);
        }

        if (!isDone)
        {
            isDone = true;
            // The stage-select route has no demonstration step.
            StartCoroutine(ChooseInstructions());
        }
    }

    IEnumerator ChooseInstructions()
    {
        yield return new WaitForSeconds(.4f);

        playerchoose.SetActive(false);
        stageSelection.SetActive(false);
        credits.SetActive(false);
        settings.SetActive(false);
        mainMenu.SetActive(false);

        yield return new WaitForSeconds(.4f);
        // Cleared before the instructions appear, so the next ...ToInGame call is accepted again.
        // After the demonstration path, isDone stays set until ChangeShowPowerToInGame reaches
        // this coroutine through code 8.
        isDone = false;
        instructions.SetActive(true);
        click.SetActive(true);
    }
    

    public void LoadLevel()
    {
        if (canClick)
        {
            canClick = false;
            StartCoroutine(LoadNewScene());
        }
    }

    IEnumerator LoadNewScene()
    {
        // Pulse first runs after 0.5 s and then every 2 s; nothing here cancels it.
        InvokeRepeating ("Pulse", 0.5f, 2f);
        // With allowSceneActivation false, Unity loads the scene but holds it at 0.9 progress
        // without switching to it.
        AsyncOperation async = SceneManager.LoadSceneAsync(2);
        async.allowSceneActivation = false;
        // The two waits keep the menu up for about 8 seconds: 5 before the music fade starts and 3
        // more before the switch.
        yield return new WaitForSeconds (5f);
        musicController.CallFadeOut();
        yield return new WaitForSeconds (3f);
        async.allowSceneActivation = true;
    }

    void Pulse ()
    {
        StartCoroutine (RoutinePulse());
    }

    IEnumerator RoutinePulse ()
    {
        // One pulse takes 1.9 s: a fade to 0 in 0.9 s, a 1 s wait, then a fade to 0.8 in 0.9 s,
        // which fits inside the 2 s repeat.
        LeanTween.alpha (loadingText, 0f, 0.9f);
        yield return new WaitForSeconds (1);
        LeanTween.alpha (loadingText, 0.8f, 0.9f);
    }
}
