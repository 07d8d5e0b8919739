/*
 * Leaves the credits screen for the main menu when either joystick button object reports a return
 * press. Input is ignored for the first 0.3 seconds after each enable. After one accepted press,
 * escape stays false until the next enable, so the transition runs once per visit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreditsMenu_Controller : MonoBehaviour {

    private bool escape;
    private MenuTransition menuTransition;
    private XButtonJoystick xButtonJoystick;
    private OButtonJoystick oButtonJoystick;
    
    void Start () 
    {
        menuTransition = FindObjectOfType(typeof(MenuTransition)) as MenuTransition;
        xButtonJoystick = FindObjectOfType(typeof(XButtonJoystick)) as XButtonJoystick;
        oButtonJoystick = FindObjectOfType(typeof(OButtonJoystick)) as OButtonJoystick;
    }

    void OnEnable()
    {
        StartCoroutine(PreventKeyDownOnTransition());
    }

    private IEnumerator PreventKeyDownOnTransition()
    {   
        escape = false;
        yield return new WaitForSeconds(0.3f);
        escape = true; 
    }

	void Update () 
    {
        if (escape)
        {
            if (xButtonJoystick.ReturnIsPressed() || oButtonJoystick.ReturnIsPressed())
            {
                // Cleared before the transition so that later frames cannot start it again.
                escape = false;
        		Sounds.PlaySound(SoundsGame.menuChoose);
                menuTransition.ChangeCreditsToMain();
            }
        }
	}
}
