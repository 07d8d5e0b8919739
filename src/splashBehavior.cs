/*
 * Shows the splash object and fades it to full alpha over 0.5 s. After three seconds it hides the
 * splash and loads the "main" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class splashBehavior : MonoBehaviour 
{
	public GameObject splash;

	void Start ()
	{
		StartCoroutine (SplashShow());
	}

	IEnumerator SplashShow()
	{
		splash.SetActive (true);
		LeanTween.alpha (splash, 1f, 0.5f);
		yield return new WaitForSeconds (3);
		splash.SetActive (false);
		SceneManager.LoadScene ("main");
	}
}
