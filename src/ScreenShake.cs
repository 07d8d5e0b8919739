/*
 * Shakes this object along x by up to 0.5 units for the given time and ignores new requests while
 * one runs. Fixing snaps the object to the origin 0.05 s after the shake ends and then accepts
 * requests again. StopShake halts the shake early, but isDoing still waits for Fixing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShake : MonoBehaviour {

    private bool isDoing;

    void Start()
    {
        isDoing = false;
    }

    public void setShake(float time)
    {
        if (isDoing == false)
        {
            iTween.ShakePosition(this.gameObject, new Vector3(0.5f, 0f, 0f), time);
            isDoing = true;
            StartCoroutine(Fixing(time));
        }
    }

    public void StopShake()
    {
        iTween.Stop(this.gameObject);
    }

    IEnumerator Fixing (float time)
    {
        yield return new WaitForSeconds(time + 0.05f);
        LeanTween.move(this.gameObject, Vector2.zero, 0.0001f);
        isDoing = false;
    }
}
