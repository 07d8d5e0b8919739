/*
 * Runs the startup splash and then loads the "menu" scene. Start first resets the engine settings,
 * then writes per-launch flags and creates any ES2 save files that don't exist yet. Only after
 * that does it start the logo animation. The animation is one coroutine that chains LeanTween
 * tweens with fixed waits, so each step begins only after the previous wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashscreenControllerAndAnimation : MonoBehaviour
{
    [Space(10)]
    public GameObject         companyLogo;
    public GameObject         companyName;
    public GameObject         transition;
    public GameObject         cache;

    [Space(10)]
    public float              waitForSecondsAmount;
    public float              logoResizeAmount;    

    /// <summary>
    /// This holds the scene load started at the end of LoadLevel, which polls it until the load is
    /// done.
    /// </summary>
    private AsyncOperation    LoadingAsyncOperation;
    private bool              getControllersOption;

    private void Start()
    {
        Configure();
        Preferences();
        SplashscreenAnimation();
    }

    void Configure()
    {
        Cursor.visible = false;
        Application.targetFrameRate = 60;
        // WaitForSeconds runs on scaled time, so with a timeScale of 0 the waits in LoadLevel
        // would never end.
        Time.timeScale = 1;
    }

    void Preferences()
    {
        // These three values are rewritten on every launch, unlike the ES2 files below.
        PlayerPrefs.SetInt("MenuAreaTransition", 0);
        PlayerPrefs.SetInt("PlayerIsDead", 0);
        PlayerPrefs.SetInt("GameServices", 1);

        // Each ES2 file is written only when it is missing, so existing saves are kept. Its first
        // value comes from the matching PlayerPrefs key, which defaults to 1 for difficulty and to
        // 0 for the keys from here to BestPointsEndlessMode.
        if (!ES2.Exists("CurrentDifficultyLevel.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("CurrentDifficultyLevel", 1), "CurrentDifficultyLevel.txt");
        }

        if (!ES2.Exists("ShipModel2_wasUnLocked.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("ShipModel2_wasUnLocked", 0), "ShipModel2_wasUnLocked.txt");
        }

        if (!ES2.Exists("ShipModel3_wasUnLocked.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("ShipModel3_wasUnLocked", 0), "ShipModel3_wasUnLocked.txt");
        }

        if (!ES2.Exists("HasEndedTheGame.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("HasEndedTheGame", 0), "HasEndedTheGame.txt");
        }

        if (!ES2.Exists("Ship01PowerShow.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("Ship01PowerShow", 0), "Ship01PowerShow.txt");
        }

        if (!ES2.Exists("Ship02PowerShow.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("Ship02PowerShow", 0), "Ship02PowerShow.txt");
        }

        if (!ES2.Exists("Ship03PowerShow.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("Ship03PowerShow", 0), "Ship03PowerShow.txt");
        }

        if (!ES2.Exists("BestPoints.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("bestPoints", 0), "BestPoints.txt");
        }

        if (!ES2.Exists("BestPointsEndlessMode.txt")) 
        {
            ES2.Save(PlayerPrefs.GetInt("bestPointsEndlessMode", 0), "BestPointsEndlessMode.txt");
        }

        // These three files are seeded with 0 directly, with no PlayerPrefs lookup.
        if (!ES2.Exists("UnlockedSecondShipThroughAds.txt")) 
        {
            ES2.Save(0, "UnlockedSecondShipThroughAds.txt");
        }

        if (!ES2.Exists("UnlockedThirdShipThroughAds.txt")) 
        {
            ES2.Save(0, "UnlockedThirdShipThroughAds.txt");
        }

        if (!ES2.Exists("TotalLifeLost.txt")) 
        {
            ES2.Save(0, "TotalLifeLost.txt");
        }

        // A missing isFirstGame key reads as 0. So this block runs only until the key is set,
        // turning on auto attack, music and sound effects.
        if (PlayerPrefs.GetInt("isFirstGame") == 0) 
        {
            PlayerPrefs.SetInt("isFirstGame", 1);
            PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 1); // Available for All Ships
            PlayerPrefs.SetInt("PlayerPrefs_Music", 1);
            PlayerPrefs.SetInt("PlayerPrefs_SoundFx", 1);
            PlayerPrefs.SetInt("MenuAreaTransition", 0);
        }
    }

    private void SplashscreenAnimation()
    {
        StartCoroutine(LoadLevel());
    }

    /// <summary>
    /// The total time before the scene load begins is 4.8 + 6 × waitForSecondsAmount seconds. For
    /// example, with 0.5 it is 7.8 s.
    /// </summary>
    IEnumerator LoadLevel()
    {
        // The transition overlay fades to transparent over 0.6 s, and the 0.8 s wait lets that
        // fade finish before the logo appears.
        LeanTween.alpha(transition, 0, 0.6f);

        yield return new WaitForSeconds(0.8f);

        companyLogo.SetActive(true);
        companyName.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        // The logo and name fade up to 0.85 alpha, not to full opacity.
        LeanTween.alpha(companyLogo, 0.85f, 1.5f);
        LeanTween.alpha(companyName, 0.85f, 1.5f);

        yield return new WaitForSeconds(1.5f);

        LeanTween.scaleY(companyLogo, logoResizeAmount - 0.02f, waitForSecondsAmount);
        LeanTween.scaleY(companyName, logoResizeAmount - 0.02f, waitForSecondsAmount);

        yield return new WaitForSeconds(waitForSecondsAmount);

        // This left, right and centre sway takes one waitForSecondsAmount per leg.
        LeanTween.moveLocalX(companyLogo, -2.5f, waitForSecondsAmount); 
        LeanTween.moveLocalX(companyName, -2.5f, waitForSecondsAmount); 

        yield return new WaitForSeconds(waitForSecondsAmount);

        LeanTween.moveLocalX(companyLogo, 2.5f, waitForSecondsAmount); 
        LeanTween.moveLocalX(companyName, 2.5f, waitForSecondsAmount);

        yield return new WaitForSeconds(waitForSecondsAmount);

        // The next scale tween starts 0.2 s later. Whenever waitForSecondsAmount is above 0.2,
        // these move and scale tweens are still running at that point.
        LeanTween.moveLocalX(companyLogo, 0, waitForSecondsAmount); 
        LeanTween.moveLocalX(companyName, 0, waitForSecondsAmount);
        LeanTween.scaleY(companyLogo, 0.6f, waitForSecondsAmount);
        LeanTween.scaleY(companyName, 0.75f, waitForSecondsAmount);

        yield return new WaitForSeconds(0.2f);

        // This repeats the stretch, sway and squash sequence from above a second time.
        LeanTween.scaleY(companyLogo, logoResizeAmount - 0.02f, waitForSecondsAmount);
        LeanTween.scaleY(companyName, logoResizeAmount - 0.02f, waitForSecondsAmount);

        yield return new WaitForSeconds(waitForSecondsAmount);

        LeanTween.moveLocalX(companyLogo, -2.5f, waitForSecondsAmount); 
        LeanTween.moveLocalX(companyName, -2.5f, waitForSecondsAmount); 

        yield return new WaitForSeconds(waitForSecondsAmount);

        LeanTween.moveLocalX(companyLogo, 2.5f, waitForSecondsAmount); 
        LeanTween.moveLocalX(companyName, 2.5f, waitForSecondsAmount);

        yield return new WaitForSeconds(waitForSecondsAmount);

        LeanTween.moveLocalX(companyLogo, 0, waitForSecondsAmount); 
        LeanTween.moveLocalX(companyName, 0, waitForSecondsAmount);
        LeanTween.scaleY(companyLogo, 0.6f, waitForSecondsAmount);
        LeanTween.scaleY(companyName, 0.75f, waitForSecondsAmount);

        yield return new WaitForSeconds(0.2f);

        cache.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        // The overlay fades back to opaque so the scene change happens behind it.
        LeanTween.alpha(transition, 1, 0.6f);

        yield return new WaitForSeconds(0.8f);

        LoadingAsyncOperation = SceneManager.LoadSceneAsync("menu");

        // The loop keeps the coroutine alive until the menu scene finishes loading.
        while(!LoadingAsyncOperation.isDone)
        {
            yield return null;    
        }
    }
}
