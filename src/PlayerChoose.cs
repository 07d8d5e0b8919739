/*
 * Drives the ship selection screen with the virtual joystick. A horizontal push past ±0.6 slides
 * the triangle marker between three slots, X confirms the ship under it and O returns to the main
 * menu. The slot is found by matching the marker's x with the stored positions of triangle1 to
 * triangle3. Ships 2 and 3 can be picked only when their unlock file holds 1; otherwise X offers a
 * rewarded ad whose finished result writes the unlock. Flags that coroutines clear and restore
 * keep one press from acting over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class PlayerChoose : MonoBehaviour {

    public GameObject triangle;
    public GameObject triangle1, triangle2, triangle3;
    public GameObject ship2_locked, ship2_unlocked, ship3_locked, ship3_unlocked;

    /// <summary>
    /// Each direction is gated by two flags that the coroutines set and clear together; escape and
    /// enter gate the O and X buttons.
    /// </summary>
    private bool leftArrowBool;
    private bool rightArrowBool;
    private bool leftRightArrow;
    private bool rightLeftArrow;
    private bool escape;
    private bool enter;
    
    /// <summary>
    /// World positions of triangle1 to triangle3, taken on each enable; only their x is compared
    /// with the marker's.
    /// </summary>
    private Vector3 one, two, three;

    private MenuTransition menuTransition;
    private VirtualLeftJoystick virtualLeftJoystick;
    private XButtonJoystick xButtonJoystick;
    private OButtonJoystick oButtonJoystick;

    private void Start()
    {
        menuTransition = (MenuTransition) FindObjectOfType(typeof(MenuTransition));
        virtualLeftJoystick = (VirtualLeftJoystick) FindObjectOfType(typeof(VirtualLeftJoystick));
        xButtonJoystick = (XButtonJoystick) FindObjectOfType(typeof(XButtonJoystick));
        oButtonJoystick = (OButtonJoystick) FindObjectOfType(typeof(OButtonJoystick));
    }

    private void OnEnable()
    {   
        PlayerPrefs.SetInt("MenuAreaTransition", 1);

        one = triangle1.transform.position;
        two = triangle2.transform.position;
        three = triangle3.transform.position;

        // Runs on every enable, so coming back to this screen reloads the saved unlock state and
        // locks input again.
        CheckShips();
        StartCoroutine(PreventKeyDownOnTransition());
    }

    private void CheckShips()
    {
        // Rewrites each wasUnLocked file from its ads flag: 1 only when the flag is exactly 1,
        // otherwise 0, whatever it held before.
        if(ES2.Load<int>("UnlockedSecondShipThroughAds.txt") == 1)
        {
            ES2.Save<int>(1, "ShipModel2_wasUnLocked.txt");
        }
        else
        {
            ES2.Save<int>(0, "ShipModel2_wasUnLocked.txt");
        }

        if(ES2.Load<int>("UnlockedThirdShipThroughAds.txt") == 1)
        {
            ES2.Save<int>(1, "ShipModel3_wasUnLocked.txt");
        }
        else
        {
            ES2.Save<int>(0, "ShipModel3_wasUnLocked.txt");
        }

        // Reads back the value just written and shows one of the locked or unlocked objects for
        // ship 2.
        if(ES2.Load<int>("ShipModel2_wasUnLocked.txt") == 0)
        {
            ship2_unlocked.SetActive(false);
            ship2_locked.SetActive(true);
        }
        else if(ES2.Load<int>("ShipModel2_wasUnLocked.txt") == 1)
        {
            ship2_unlocked.SetActive(true);
            ship2_locked.SetActive(false);
        }

        if(ES2.Load<int>("ShipModel3_wasUnLocked.txt") == 0)
        {
            ship3_unlocked.SetActive(false);
            ship3_locked.SetActive(true);
        }
        else if(ES2.Load<int>("ShipModel3_wasUnLocked.txt") == 1)
        {
            ship3_unlocked.SetActive(true);
            ship3_locked.SetActive(false);
        }
    }

    /// <summary>
    /// Locks every input for 0.3 s after the screen is enabled, so a press carried over from the
    /// previous menu does not act here at once.
    /// </summary>
    private IEnumerator PreventKeyDownOnTransition()
    {
        leftArrowBool = false;
        rightArrowBool = false;
        leftRightArrow = false;
        rightLeftArrow = false;
        escape = false;
        enter = false;

        yield return new WaitForSeconds(0.3f);
        
        leftArrowBool = true;
        rightArrowBool = true;
        leftRightArrow = true;
        rightLeftArrow = true;
        escape = true;
        enter = true;
    }

    private void Update()
    {
        // The coroutine clears this direction's flags before its first yield, so a held stick
        // starts at most one move every 0.6 s.
        if (leftArrowBool && leftRightArrow && virtualLeftJoystick.Horizontal() < -0.6f)
        {
            // X and O stay blocked during the slide, while the marker's x matches no slot.
            escape = false;
            enter = false;
            Sounds.PlaySound(SoundsGame.menuChoose);
            StartCoroutine(MoveLeft());
        }

        if (rightArrowBool && rightLeftArrow && virtualLeftJoystick.Horizontal() > 0.6f)
        {
            escape = false;
            enter = false;
            Sounds.PlaySound(SoundsGame.menuChoose);
            StartCoroutine(MoveRight());
        }

        // Cleared before the coroutine starts, so a held X starts EnterRoutine once; the routine
        // restores it.
        if (enter && xButtonJoystick.ReturnIsPressed())
        {
            enter = false;
            StartCoroutine(EnterRoutine());
        }

        if (escape && oButtonJoystick.ReturnIsPressed())
        {
            escape = false;
            Sounds.PlaySound(SoundsGame.menuChoose);
            menuTransition.ChangeChooseToMain();
        }
    }

    private IEnumerator MoveLeft()
    {
        leftArrowBool = false;
        leftRightArrow = false;

        // Exact float match against the stored slot x. When the marker sits on slot one, a left
        // push still plays the sound and locks input without moving. Local x −2.7, 0 and 2.7 are
        // the targets this code uses for slots one, two and three.
        if (triangle.transform.position.x == two.x)
        {
            LeanTween.moveLocalX(triangle, -2.7f, 0.2f).setEase(LeanTweenType.easeSpring);
        }
        else if (triangle.transform.position.x == three.x)
        {
            LeanTween.moveLocalX(triangle, 0.0f, 0.2f).setEase(LeanTweenType.easeSpring);
        }

        // The tween takes 0.2 s, so X and O come back once it has settled; this direction unlocks
        // 0.3 s after that.
        yield return new WaitForSeconds(0.3f);
        enter = true;
        escape = true;

        yield return new WaitForSeconds(0.3f);
        leftArrowBool = true;
        leftRightArrow = true;
    }

    private IEnumerator MoveRight()
    {
        rightArrowBool = false;
        rightLeftArrow = false;

        if (triangle.transform.position.x == one.x)
        {
            LeanTween.moveLocalX(triangle, 0.0f, 0.2f).setEase(LeanTweenType.easeSpring);
        }
        else if (triangle.transform.position.x == two.x)
        {
            LeanTween.moveLocalX(triangle, 2.7f, 0.2f).setEase(LeanTweenType.easeSpring);
        }

        yield return new WaitForSeconds(0.3f);
        enter = true;
        escape = true;

        yield return new WaitForSeconds(0.3f);
        rightArrowBool = true;
        rightLeftArrow = true;
    }

    private IEnumerator EnterRoutine()
    {
        if (triangle.transform.position.x == one.x)
        {   
            Sounds.PlaySound(SoundsGame.menuChoose);
            // The chosen ship is stored as 1, 2 or 3 in PlayerPrefs ShipChoose before the 0.25 s
            // pause and the move into the game.
            PlayerPrefs.SetInt("ShipChoose", 1);
            yield return new WaitForSeconds(0.25f);
            menuTransition.ChangeChooseToInGame();
        }

        if (triangle.transform.position.x == two.x)
        {
            if(ES2.Load<int>("ShipModel2_wasUnLocked.txt") == 1)
            {
                Sounds.PlaySound(SoundsGame.menuChoose);
                PlayerPrefs.SetInt("ShipChoose", 2);
                yield return new WaitForSeconds(0.25f);
                menuTransition.ChangeChooseToInGame();
            }
            else
            {
                // A locked ship offers the ad instead, and the X joystick's pressed state is set
                // back to false.
                ShowRewardedAd_One();
                xButtonJoystick.ChangeIsPressed(false);
            }
        }
        
        if (triangle.transform.position.x == three.x)
        {
            if(ES2.Load<int>("ShipModel3_wasUnLocked.txt") == 1)
            {
                Sounds.PlaySound(SoundsGame.menuChoose);
                PlayerPrefs.SetInt("ShipChoose", 3);
                yield return new WaitForSeconds(0.25f);
                menuTransition.ChangeChooseToInGame();
            }
            else
            {
                ShowRewardedAd_Two();
                xButtonJoystick.ChangeIsPressed(false);
            }
        }

        // Reached in every branch, including a locked ship or no matching slot, so X works again
        // after 1 s.
        yield return new WaitForSeconds(1.0f);
        enter = true;
    }

    public void ShowRewardedAd_One()
    {
        // When no rewarded video is ready nothing is shown and the ship stays locked; the result
        // callback is registered only in the ready case.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult_One };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void ShowRewardedAd_Two()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult_Two };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Only a finished ad saves the ship 2 ads flag. CheckShips then copies it into
    /// ShipModel2_wasUnLocked.txt and swaps the ship objects, so the next X on slot two picks it.
    /// Skipped and failed ads are only logged.
    /// </summary>
    void HandleShowResult_One(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                
                ES2.Save<int>(1, "UnlockedSecondShipThroughAds.txt");
                CheckShips();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Same as HandleShowResult_One, but for ship 3 and UnlockedThirdShipThroughAds.txt.
    /// </summary>
    void HandleShowResult_Two(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                ES2.Save<int>(1, "UnlockedThirdShipThroughAds.txt");
                CheckShips();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
