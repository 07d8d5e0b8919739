/*
 * On creation the object shrinks to 0.2 scale over 0.1 s, and it is destroyed one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XBehavior : MonoBehaviour 
{
     void Awake()
    {
        LeanTween.scale(this.gameObject, new Vector2(0.2f, 0.2f), 0.1f);
        StartCoroutine(DestroyX());
    }

    IEnumerator DestroyX()
    {
        yield return new WaitForSeconds(1f);

        Destroy(this.gameObject);
    }
}
