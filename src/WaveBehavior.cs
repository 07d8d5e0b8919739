/*
 * Runs a blast wave on creation. Game time slows to 0.3 while the object starts scaling to 5 over
 * 2 seconds, then normal time returns, and the object is destroyed one second later. Enemy hits
 * are counted, and from the fourth hit the EdgeCollider2D is turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveBehavior : MonoBehaviour {

    private int enemiesHitInTheBlast;

    // Use this for initialization
    void Awake () {
        StartCoroutine(WaveRoutine());
	}

    void Update ()
    {
        if (enemiesHitInTheBlast >= 4)
        {
            EdgeCollider2D edge = this.gameObject.GetComponent<EdgeCollider2D>();
            edge.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Contains("enemy"))
        {
            if (this.gameObject.name.Contains("Wave"))
            {
                // Counted only when this object's name contains Wave and the other's name contains
                // enemy; both matches are case-sensitive.
                enemiesHitInTheBlast ++;
            }
        }
    }

    IEnumerator WaveRoutine ()
    {
        Time.timeScale = 0.3f;
        LeanTween.scale(this.gameObject, new Vector3(5f, 5f,1f), 2f);
        // WaitForSeconds runs on scaled time, so at 0.3 this wait lasts about 0.67 real seconds.
        yield return new WaitForSeconds (0.2f);

        Time.timeScale = 1f;
            
        yield return new WaitForSeconds (1f);

        Destroy(this.gameObject);
    }
}
