/*
 * Turns on the joystick controls object when the scene starts.
 */
using UnityEngine;

public class ButtonsShowController : MonoBehaviour {

    public GameObject joystickcontrollers;

	void Start () 
    {
        joystickcontrollers.SetActive(true);
	}
}
