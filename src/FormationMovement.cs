using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides the formation to local x 6, then to local x 12 after two seconds.
/// </summary>
public class FormationMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void Awake () 
    {
        StartCoroutine(FormationRoutine());
	}

    private IEnumerator FormationRoutine ()
    {
        LeanTween.moveLocalX(this.gameObject, 6f, 0.8f);

        // The wait is longer than the 0.8 second tween, so the first slide finishes before the
        // second starts.
        yield return new WaitForSeconds(2f);

        LeanTween.moveLocalX(this.gameObject, 12f, 0.8f);

    }
}
