/*
 * Shows youveBeenHit for 1.5 seconds on each YouveBeenHit call; when calls overlap, the earlier
 * call's timer hides it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageController : MonoBehaviour
{

    public GameObject youveBeenHit;

    public void YouveBeenHit()
    {
        StartCoroutine(ShowAndHideYouveBeenHit());
    }

    IEnumerator ShowAndHideYouveBeenHit()
    {
        youveBeenHit.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        youveBeenHit.SetActive(false);
    }
}
