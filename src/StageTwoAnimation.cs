/*
 * Bobs two joystick sprites together five times, joystick01 along local y and joystick02 along
 * local x. The 0.1-second tweens start 0.15 seconds apart, with a 1.2-second rest after each
 * cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageTwoAnimation : MonoBehaviour
{

	public GameObject joystick01, joystick02;

	void Start()
	{
		StartCoroutine(JoystickAnimations());

	}

	IEnumerator JoystickAnimations()
	{
		for (int i = 0; i < 5; i++)
		{
			LeanTween.moveLocalY(joystick01, 0.2f, 0.1f);
			LeanTween.moveLocalX(joystick02, 0.175f, 0.1f);
			yield return new WaitForSeconds(0.15f);
			LeanTween.moveLocalY(joystick01, 0.15f, 0.1f);
			LeanTween.moveLocalX(joystick02, 0.125f, 0.1f);
			yield return new WaitForSeconds(0.15f);
			LeanTween.moveLocalY(joystick01, 0.2f, 0.1f);
			LeanTween.moveLocalX(joystick02, 0.175f, 0.1f);
			yield return new WaitForSeconds(0.15f);
			// Each cycle ends between its two extremes, at y 0.175 and x 0.15.
			LeanTween.moveLocalY(joystick01, 0.175f, 0.1f);
			LeanTween.moveLocalX(joystick02, 0.15f, 0.1f);
			yield return new WaitForSeconds(1.2f);
		}
	}
}
