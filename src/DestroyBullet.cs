using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Returns a bullet to the pool when it goes half a unit past the screen edge, or 15 seconds after
/// it appears.
/// </summary>
public class DestroyBullet : MonoBehaviour {

    private bool isDone;

    // A bullet taken from the pool again gets a new timer.
    void OnEnable ()
    {
        isDone = false;
    }

    void Update ()
    {
        // Assumes the camera is centred on the origin, so the negated corner gives the opposite
        // edge.
        Vector2 rightCorner = Camera.main.ViewportToWorldPoint (new Vector2 (1, 1));

        //X
        if (transform.position.x > (rightCorner.x + 0.5f))
        {
            UbhObjectPool.Instance.ReleaseGameObject(this.gameObject, false);
        }
        else if (transform.position.x < (-rightCorner.x - 0.5f))
        {
            UbhObjectPool.Instance.ReleaseGameObject(this.gameObject, false);
        }

        //Y
        else if (transform.position.y > (rightCorner.y + 0.5f))
        {
            UbhObjectPool.Instance.ReleaseGameObject(this.gameObject, false);
        }
        else if (transform.position.y < (-rightCorner.y - 0.5f))
        {
            UbhObjectPool.Instance.ReleaseGameObject(this.gameObject, false);
        }

        // One timer runs per cycle; isDone resets when the timer fires or the bullet is enabled.
        if (!isDone)
        {
            isDone = true;
            StartCoroutine(DBullet());
        }
    }

    IEnumerator DBullet ()
    {
        yield return new WaitForSeconds (15f);
        isDone = false;
        UbhObjectPool.Instance.ReleaseGameObject(this.gameObject, false);
    }
}
