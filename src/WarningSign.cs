/*
 * Pulses the object for as long as it is active. Over one second it fades to alpha 0.4 and shrinks
 * to scale 0.2, and over the next it returns to alpha 1 and scale 0.3. DoRoutine then starts the
 * cycle again with a new coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarningSign : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        DoRoutine();
	}

    private void DoRoutine ()
    {
        LeanTween.alpha(this.gameObject, 0.4f, 1f);
        LeanTween.scale(this.gameObject, new Vector2 (0.2f, 0.2f), 1f);
        
        StartCoroutine(WarningRoutine());
    }

    private IEnumerator WarningRoutine ()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.alpha(this.gameObject, 1f, 1f);
        LeanTween.scale(this.gameObject, new Vector2 (0.3f, 0.3f), 1f);

        yield return new WaitForSeconds(1f);

        DoRoutine();
    }
}
