/*
 * Flashes a text object and then swaps it for an "ok" object: ShowText activates the text, takes
 * its MeshRenderer and starts the blink coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LostConnection : MonoBehaviour
{

    public GameObject text, okText;

    private bool control;
    private MeshRenderer sr;
    public GameObject current_wave, triangle;

    public void ShowText()
    {
        text.SetActive(true);
        sr = text.gameObject.GetComponent<MeshRenderer>();
        StartCoroutine(disableText());
    }

    IEnumerator disableText()
    {
        control = false;

        // Seven passes, 0.05 s apart; control flips before each check, so the renderer goes on,
        // off, on, off, on, off, on and ends visible.
        for (var k = 0; k <= 6; k++)
        {
            control = control == true ? false : true;

            if (!control && sr != null)
            {
                sr.enabled = false;
            }
            else
            {
                sr.enabled = true;
            }

            yield return new WaitForSeconds(.05f);
        }

        // After 0.2 s okText replaces the text, and 0.3 s later okText is hidden too.
        yield return new WaitForSeconds(.2f);
        okText.SetActive(true);
        text.SetActive(false);

        yield return new WaitForSeconds(.3f);

        okText.SetActive(false);
    }
}
