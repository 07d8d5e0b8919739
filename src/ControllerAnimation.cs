/*
 * Shows a controller instruction screen in the saved language, fading in the text and fading out
 * the transition overlay over 0.6 s; the first key press fades everything out and loads the menu
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerAnimation : MonoBehaviour {

	public GameObject transition;
	public GameObject text;
	public GameObject text_EN;
	public GameObject text_PT;
	public GameObject joystick;
	public TextMesh text_EN_text;
	public TextMesh text_PT_text;
	private string language;

	private bool enter = true;

	// Use this for initialization
	void Start () {

		language = PlayerPrefs.GetString("language_prefs");

		// A missing or unknown preference falls back to English; the brazilian case also copies
		// the PT string into the EN TextMesh.
		switch (language) {
			case "english":
				text = text_EN;
				text.GetComponent<TextMesh> ().fontSize = 46;
				text_EN_text.text = text_EN_text.text;
				break;

			case "brazilian":
				text = text_PT;
				text.GetComponent<TextMesh> ().fontSize = 48;

				text_EN_text.text = text_PT_text.text;
				break;

			default:
				text = text_EN;
				text.GetComponent<TextMesh> ().fontSize = 46;
				text_EN_text.text = text_EN_text.text;
				break;
		}

		text.SetActive (true);

		StartCoroutine (DoControllerAnimationRoutine ());
	}

	private void Update () {
		
		// The enter flag makes this fire only on the first key press, even during the intro fade.
		if (Input.anyKey && enter) {
			enter = false;
			StartCoroutine (DoControllerAnimationEndRoutine ());
		}
	}

	IEnumerator DoControllerAnimationRoutine () {
		LeanTween.alpha (transition, 0, 0.6f);
		LeanTween.alpha (text, 1, 0.6f);

		yield return new WaitForEndOfFrame ();
	}

	IEnumerator DoControllerAnimationEndRoutine () {
		LeanTween.alpha (transition, 1, 0.6f);
		LeanTween.alpha (joystick, 0, 0.6f);
		LeanTween.alpha (text, 0, 0.6f);
		// Waits for the 0.6 s fades to finish before switching scenes.
		yield return new WaitForSeconds (0.6f);
		SceneManager.LoadScene ("menu");
	}
}
