/*
 * Keeps the player's life count, shows it as "x" plus the number on a TextMesh, and runs the
 * game-over sequence. Awake sets five lives, places the HUD in the top-left of the camera view,
 * and finds the MusicController and StageManager that are called when lives run out. Each LoseLife
 * call also adds one to a saved lifetime total. It then either pulses the counter or, at zero or
 * below, slows time, hides the HUD and loads the "gameover" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LifeController : MonoBehaviour
{
    //Vars-----------------
    public int lifeCount;

    public TextMesh lifeText;
    public GameObject shipLife, textLife, Abort, backgroundAbort, map, abortText01, abortText02, points, lifes1, lifes2, nukes;

    //Control
    private bool control;
    private MusicController musicController;
    private StageManager stageManager;

    private Vector3 size;

    void Awake ()
    {
        lifeCount = 5;
        // Viewport coordinates run from 0 to 1 across the screen, so (0.1, 0.86) is 10% from the
        // left and 86% up. z = 1 puts the point one unit in front of the camera, so the HUD keeps
        // its screen spot at any resolution.
        Vector3 textP = new Vector3(0.1f, 0.86f, 1);
        textP = Camera.main.ViewportToWorldPoint (textP);

        Vector3 shipP = new Vector3(0.125f, 0.855f, 1);
        shipP = Camera.main.ViewportToWorldPoint(shipP);
        
        lifeText.transform.position = shipP;
        shipLife.transform.position = textP;

        size = textLife.transform.localScale;

        musicController = FindObjectOfType(typeof(MusicController)) as MusicController;
        stageManager    = FindObjectOfType(typeof(StageManager)) as StageManager;

    }

    void Update()
    {
        lifeText.text = "x" + lifeCount.ToString();
    }

    public void LoseLife()
    {
        lifeCount--;

        // Reads the saved total, adds one and writes it back under the same key;
        // MudeTextoVoceSabia shows this number.
        ES2.Save(ES2.Load<int>("TotalLifeLost.txt") + 1, "TotalLifeLost.txt");

        if(lifeCount > 0)
        {
            StartCoroutine(LoseLifeAnimation());
        }
        // This is a separate check, not an else: going from 1 to 0 lands here, and any later call
        // below zero starts the game-over steps again.
        if(lifeCount <= 0)
        {
            PlayerPrefs.SetInt("GameOverIsDone", 1);
            stageManager.ChangePauseRoutineBool();
            musicController.CallFadeOutGameOver();
            StartCoroutine(ReallyAbort());
        }
    }

    IEnumerator LoseLifeAnimation()
    {
        float old_size = size.x;
        Vector3 shipPosBefore = shipLife.transform.position;
        Vector3 lifeTextBefore = textLife.transform.position;
            LeanTween.scale(textLife, size*1.2f, 0.05f);

        yield return new WaitForSeconds (0.5f);
        lifeText.text = "x" + lifeCount.ToString();
        yield return new WaitForSeconds (0.5f);
        LeanTween.scale (textLife, new Vector2 (old_size, old_size), 0.05f);
    }


    IEnumerator ReallyAbort()
    {
        control = false;
        // WaitForSeconds uses scaled time, so at 0.1 the 2-second wait below lasts about 20 real
        // seconds.
        Time.timeScale = 0.1f;
        backgroundAbort.SetActive(true);
        LeanTween.alpha(backgroundAbort, 1f, 1.5f);
        nukes.SetActive(false);
        lifes1.SetActive(false);
        lifes2.SetActive(false);
        points.SetActive(false);

        yield return new WaitForSeconds (2f);

        SceneManager.LoadScene("gameover");
    }

    public void AddLife()
    {
        lifeCount++;
    }

	
}
