/*
 * Menu entry that leaves the settings screen for the main menu once the Radar points at 90
 * degrees. A click turns the radar to 90 from 0, 30 or 60, taking 0.8, 0.6 or 0.4 seconds, so a
 * longer turn takes longer. A click while already at 90 runs the transition, and so does a
 * joystick return press seen on any frame at 90. Each click also nudges the triangle marker out
 * and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExitButton : MonoBehaviour {

    public GameObject Radar;
    public GameObject triangle;
    private MenuTransition menuTransition;
    private XButtonJoystick xButtonJoystick;
    /// <summary>
    /// Duration in seconds of each half of the triangle nudge.
    /// </summary>
    private float time = 0.15f;

	void Start () 
    {
        menuTransition = FindObjectOfType(typeof(MenuTransition)) as MenuTransition;
        xButtonJoystick = FindObjectOfType(typeof(XButtonJoystick)) as XButtonJoystick;
	}

    void Update ()
    {
        // The angle is rounded to whole degrees, so it matches when the radar is within half a
        // degree of 90.
        if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            //Escape
            if (xButtonJoystick.ReturnIsPressed())
            {
                menuTransition.ChangeSettingsToMain();
                Sounds.PlaySound(SoundsGame.menuChoose);
            }
        }

    }

    void OnMouseDown ()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);
        StartCoroutine(TriangleControl(1.5f, time));
        if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            LeanTween.rotateZ(Radar, 90, 0.8f).setEase(LeanTweenType.easeOutBack);
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            LeanTween.rotateZ(Radar, 90, 0.6f).setEase(LeanTweenType.easeOutBack);
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            LeanTween.rotateZ(Radar, 90, 0.4f).setEase(LeanTweenType.easeOutBack);
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            Sounds.PlaySound(SoundsGame.menuChoose);
            menuTransition.ChangeSettingsToMain();
        }
    }

    /// <summary>
    /// Same nudge as in AutoAttackOnOff. With to 1.5 and time 0.15, the triangle goes to 2.9, then
    /// back to 1.9.
    /// </summary>
    private IEnumerator TriangleControl (float to, float timeT)
    {
        to += 0.4f;
        LeanTween.moveLocalX(triangle, to + 1, timeT);
        yield return new WaitForSeconds (timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }
}
