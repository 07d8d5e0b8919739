/*
 * Each time it is enabled, waits 0.1 seconds and then grows the object over 0.15 seconds to four
 * times its scale at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpandObjectScript : MonoBehaviour {

    void OnEnable ()
    {
        StartCoroutine(ExpandAndNormalize());
    }

    private IEnumerator ExpandAndNormalize()
    {
        yield return new WaitForSeconds (0.1f);
        LeanTween.scale(this.gameObject, this.gameObject.transform.localScale * 4f, 0.15f);
    }
}
