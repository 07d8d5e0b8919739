using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes a short ability label for the chosen ship: each Fade_Player method records a ship number
/// and starts a coroutine that shows the matching text for 0.4 seconds, then sets hasFinished.
/// </summary>
public class SuperPower : MonoBehaviour 
{
	public bool hasFinished = false;
	private GameObject GOship;
    private int ship;
    private SpriteRenderer ship_renderer;

    /// <summary>
    /// Set to 1 on the first run and nothing in the class resets it, so only the first coroutine
    /// shows a label; later ones skip straight to hasFinished.
    /// </summary>
    private int start = 0;
	
	public GameObject shields_text;
	public GameObject shieldsandtrack_text;
	public GameObject PEM_text;
	
	public void Fade_Player01()
	{
		ship = 1;
		StartCoroutine(rotinaInterferencia());
	}
	
	public void Fade_Player02()
	{
		ship = 2;
		StartCoroutine(rotinaInterferencia());
	}
	
	public void Fade_Player03()
	{
		ship = 3;
		StartCoroutine(rotinaInterferencia());
	}
	
	IEnumerator rotinaInterferencia()
	{
        if (start == 0)
        {
            start = 1;

            if (ship == 1)
            {
                shields_text.SetActive(true);
                yield return new WaitForSeconds(0.4f);
                shields_text.SetActive(false);
            }

            else
            if (ship == 2)
            {
                shieldsandtrack_text.SetActive(true);
                yield return new WaitForSeconds(0.4f);
                shieldsandtrack_text.SetActive(false);
            }

            else
            if (ship == 3)
            {
                PEM_text.SetActive(true);
                yield return new WaitForSeconds(0.4f);
                PEM_text.SetActive(false);
            }
        }
		// Set even when no label was shown.
		hasFinished = true;
	}
}
