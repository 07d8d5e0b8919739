using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A short pop: it grows, shrinks back, and is destroyed after about 0.1 seconds.
/// </summary>
public class ExplosionBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void Awake () {
        StartCoroutine(Behavior());
	}

    private IEnumerator Behavior ()
    {
        LeanTween.scale(this.gameObject, new Vector3(0.5f, 0.5f, 1f), 0.05f);
        yield return new WaitForSeconds (0.05f);
        LeanTween.scale(this.gameObject, new Vector3(0.07f, 0.07f, 1f), 0.05f);
        // Each wait matches its tween length, so each scale finishes before the next step.
        yield return new WaitForSeconds (0.05f);
        
        Destroy(this.gameObject);
    }
}
