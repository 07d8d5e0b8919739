/*
 * Shows the power panel for the chosen ship each time this object is enabled. After a short delay,
 * a press of the X or O joystick button moves the menu to in-game play. The aux flag is shared by
 * OnEnable's coroutine and Update: it stays off for 0.3 seconds after enabling. It is cleared
 * again after the first accepted press, so one press triggers one transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowersController : MonoBehaviour
{
	public GameObject power01, power02, power03;

	private bool aux;
	private MenuTransition menuTransition;
	private XButtonJoystick xButtonJoystick;
	private OButtonJoystick oButtonJoystick;

	private void Start()
	{
		menuTransition = FindObjectOfType(typeof(MenuTransition)) as MenuTransition;
		xButtonJoystick = FindObjectOfType(typeof(XButtonJoystick)) as XButtonJoystick;
		oButtonJoystick = FindObjectOfType(typeof(OButtonJoystick)) as OButtonJoystick;
	}

	private void OnEnable()
	{
		StartCoroutine(PreventKeyDownOnTransition());

		if (PlayerPrefs.GetInt("ShipChoose") == 1)
		{
			power01.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("ShipChoose") == 2)
		{
			power02.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("ShipChoose") == 3)
		{
			power03.SetActive(true);
		}
	}

	private void Update()
	{
		if (aux)
		{
			if (xButtonJoystick.ReturnIsPressed() || oButtonJoystick.ReturnIsPressed())
			{
				aux = false;

				if (menuTransition == null)
				{
					menuTransition = FindObjectOfType(typeof(MenuTransition)) as MenuTransition;
				}

				if (menuTransition != null)
				{
					menuTransition.ChangeShowPowerToInGame();
				}
			}
		}
	}




	IEnumerator PreventKeyDownOnTransition()
	{
		aux = false;
		yield return new WaitForSeconds(0.3f);
		aux = true;
	}
}
