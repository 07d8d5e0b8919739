/*
 * Drives the main menu from a virtual joystick. A radar dial rests at one of four angles, 0, 30,
 * 60 or 90 degrees, and each angle is one option. Pushing the stick past 0.6 up or down turns the
 * dial 30 degrees, plays a sound, slides the triangle marker and enlarges the matching option. The
 * X button then acts on the current angle through MenuTransition or quits. A set of boolean flags
 * blocks input while a move or a menu change is under way, reopening Enter after 0.3 s and the
 * directions after 0.6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu_Controller : MonoBehaviour
{

    public GameObject radar, triangle;
    public GameObject[] options;
    public float time;

    /// <summary>
    /// upArrowBool and downArrowBool gate the checks in Update, while upDownArrowBool and
    /// downUpArrowBool gate the Up and Down routines themselves; all five are cleared and restored
    /// together.
    /// </summary>
    private bool upArrowBool = false,
                 downArrowBool = false,
                 upDownArrowBool = false,
                 downUpArrowBool = false,
                 enter = false;

    private MenuTransition menuTransition;
    private VirtualLeftJoystick virtualLeftJoystick;
    private XButtonJoystick xButtonJoystick;

    void Start()
    {
        menuTransition       = FindObjectOfType(typeof(MenuTransition)) as MenuTransition;
        virtualLeftJoystick  = FindObjectOfType(typeof(VirtualLeftJoystick)) as VirtualLeftJoystick;
        xButtonJoystick      = FindObjectOfType(typeof(XButtonJoystick)) as XButtonJoystick;
    }

    void OnEnable()
    {
        // Runs each time this object is activated, such as when MenuTransition shows the main menu
        // again, so a press carried over from the previous screen is ignored for 0.3 s.
        StartCoroutine(PreventKeyDownOnTransition());
    }

    void Update()
    {
        // This fires on every frame the stick is held. A started routine clears the flags before
        // its first yield, so the next frame does not start a second move. If the dial is already
        // at its end stop, the routine returns at once and leaves the flags set.
        if (upArrowBool && virtualLeftJoystick.Vertical() > 0.6f)
        {
            StartCoroutine(UpArrowRoutine());
        }

        if (downArrowBool && virtualLeftJoystick.Vertical() < -0.6f)
        {
            StartCoroutine(DownArrowRoutine());
        }

        if(enter && xButtonJoystick.ReturnIsPressed())
        {
            // Cleared before the call so a held button does not repeat; only
            // PreventKeyDownOnTransition or a finished arrow move sets it again.
            enter = false;
            EnterRoutine();
        }
    }

    //Create timer to prevent receiving key down on the transition
    IEnumerator PreventKeyDownOnTransition()
    {
        upArrowBool = false;
        upDownArrowBool = false;
        downArrowBool = false;
        downUpArrowBool = false;
        enter = false;
        yield return new WaitForSeconds(.3f);

        upArrowBool = true;
        upDownArrowBool = true;
        downArrowBool = true;
        downUpArrowBool = true;
        enter = true;
    }

    IEnumerator DownArrowRoutine()
    {
        // eulerAngles.z lies in 0 to 360 and rounding can give 360, which % 360 folds to 0. Down
        // is allowed only up to 60, so 90 is the last stop.
        if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 <= 60 && downUpArrowBool)
        {
            upDownArrowBool = false;
            downArrowBool = false;
            upArrowBool = false;
            downUpArrowBool = false;
            enter = false;
            Sounds.PlaySound(SoundsGame.menuChoose);
            // The angle is rounded, so a dial read back just under or over a stop still matches it.
            LeanTween.rotateZ(radar, Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 + 30, time * 2).setEase(LeanTweenType.easeSpring);

            // The branches are keyed by the stop being left. From 0 the dial heads to 30 and
            // option 1 is enlarged, the same option that EnterRoutine maps to 30; from 60 it heads
            // to 90 and option 3 is enlarged.
            if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 60)
            {
                StartCoroutine(TriangleControl(2.5f, time));
                ScaleOption(3);
            }
            else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 0)
            {
                StartCoroutine(TriangleControl(3.8f, time));
                ScaleOption(1);
            }
            else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 30)
            {
                StartCoroutine(TriangleControl(3.6f, time));
                ScaleOption(2);
            }
            else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 90)
            {
                StartCoroutine(TriangleControl(2.5f, time));
                ScaleOption(0);
            }

            yield return new WaitForSeconds(.3f);
            enter = true;
            yield return new WaitForSeconds(.3f);
            upDownArrowBool = true;
            downArrowBool = true;
            upArrowBool = true;
            downUpArrowBool = true;
        }
    }

    IEnumerator UpArrowRoutine()
    {
        // Up is allowed only from 30 and above, so 0 is the first stop. The branches again name
        // the stop being left: from 90 the dial turns to 60 and option 2 is enlarged.
        if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 >= 30 && upDownArrowBool)
        {
            upDownArrowBool = false;
            downArrowBool = false;
            upArrowBool = false;
            downUpArrowBool = false;
            enter = false;
            Sounds.PlaySound(SoundsGame.menuChoose);
            LeanTween.rotateZ(radar, Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 - 30, time *2).setEase(LeanTweenType.easeSpring);

            if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 30)
            {
                StartCoroutine(TriangleControl(3.0f, time));
                ScaleOption(0);
            }
            else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 60)
            {
                StartCoroutine(TriangleControl(3.8f, time));
                ScaleOption(1);
            }
            else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 90)
            {
                StartCoroutine(TriangleControl(3.6f, time));
                ScaleOption(2);
            }
            else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 0)
            {
                StartCoroutine(TriangleControl(3.4f, time));
                ScaleOption(3);
            }

            yield return new WaitForSeconds(.3f);
            enter = true;
            yield return new WaitForSeconds(.3f);
            upDownArrowBool = true;
            downArrowBool = true;
            upArrowBool = true;
            downUpArrowBool = true;
        }
    }

    void EnterRoutine()
    {      
        Sounds.PlaySound(SoundsGame.menuChoose);

        // Angle to action: 0 opens game mode, 30 settings, 60 credits and 90 quits; a rounded
        // angle between stops matches no branch and only the sound plays.
        if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            menuTransition.ChangeMainToGameMode();
        }
        else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            menuTransition.ChangeMainToSettings();
        }
        else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            menuTransition.ChangeMainToCredits();
        }
        else if (Mathf.RoundToInt(radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            Application.Quit();
        }
    }

    void ScaleOption(int num)
    {
        // options needs at least four entries; the chosen one grows to 0.92 and the rest shrink to
        // 0.8, after a 0.2 s delay.
        for (int i = 0; i < 4; i++)
        {
            if (i == num)
                LeanTween.scale(options[i], new Vector3(0.92f, 0.92f, 1), 0.15f).setDelay(.2f);
            else
                LeanTween.scale(options[i], new Vector3(0.8f, 0.8f, 1), 0.15f).setDelay(.2f);
        }
    }

    IEnumerator TriangleControl(float to, float timeT)
    {
        // Overshoots one unit past the target and then settles back: for 2.5 the marker goes to
        // 3.9 and then to 2.9, each move taking timeT.
        to += .4f;
        LeanTween.moveLocalX(triangle, to + 1, timeT);
        
        yield return new WaitForSeconds(timeT);
        LeanTween.moveLocalX(triangle, to, timeT);

    }
}
