/*
 * One second after waking, slides the object 1 unit left and then 1 unit right, both with the same
 * random 0.3 to 0.5 second duration.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovementBehavior : MonoBehaviour {

    private Vector3 initialPos;

	void Start () {
	
	}
	
	void Awake () {
        StartCoroutine(JuiceItEnemy());
	}

    IEnumerator JuiceItEnemy()
    {
        yield return new WaitForSeconds(1.0f);
        float time = Random.Range(0.3f, 0.5f);
        LeanTween.moveLocalX(gameObject, transform.position.x - 1.0f, time);
        yield return new WaitForSeconds(time);
        // x is read after the first slide ends, so from x 3 it goes to 2 and back to 3.
        LeanTween.moveLocalX(gameObject, transform.position.x + 1.0f, time);
    }
}
