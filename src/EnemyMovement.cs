/*
 * Moves the enemy around without end. Each move tweens it to a random point between -2 and 2 on
 * both axes over 2.5 to 3.5 seconds. It then rests 1 second and picks the next point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

    // Use this for initialization
    void Start() {
        Move();
    }

    public void Move()
    {
        float new_x = Random.Range(-2, 2.0f);
        float new_y = Random.Range(-2, 2.0f);
        Vector2 dest = new Vector2(new_x, new_y);
        StartCoroutine(DoMove(dest));
    }

    IEnumerator DoMove(Vector2 dest) {

        float randTime = Random.Range(2.5f, 3.5f);

        LeanTween.move(gameObject, dest, randTime);
        yield return new WaitForSeconds(randTime + 1f);
        Move();
    }

    public void PauseMovement() {
        LeanTween.pause(gameObject);
    }
}
