using UnityEngine;
using System.Collections;

public class ShieldBehavior : MonoBehaviour {

	bool assist;

	void Awake() {
		// Started from Awake, so the shrink and the blinking begin as soon as the object exists.
		StartCoroutine (WaveRoutine ());
	}

	IEnumerator WaveRoutine () {
		LeanTween.scale (this.gameObject, new Vector3 (0.55f, 0.55f, 1f), 0.1f);
		yield return new WaitForSeconds (2.5f);
		SpriteRenderer spriteRenderer = this.gameObject.GetComponent <SpriteRenderer> (); 
		// Seven quarter-second passes, 1.75 seconds in all, start hidden because assist starts
		// false, then alternate, ending hidden before the object is destroyed.
		for (int i = 0; i <= 6; i++) {
			spriteRenderer.enabled = (assist);
			assist = !assist;
			yield return new WaitForSeconds (0.25f);
		}
		Destroy (this.gameObject);
	}
}
