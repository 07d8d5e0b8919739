/*
 * Types the letters array into loading_text, one entry every 0.02 seconds. Then, 0.2 seconds after
 * the last entry, it hides both the background and this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingRadar : MonoBehaviour {

    public TextMesh loading_text;
    public string[] letters;
    public GameObject background;
    public GameObject text;

    void Start () 
    {
    }

    void Awake ()
    {
        // Replaces any inspector value of text with this object, so this object is what gets
        // hidden at the end.
        text = this.gameObject; 
        background.SetActive(true);
        text.SetActive(true);

        StartCoroutine(WriteLoading());
    }

    IEnumerator WriteLoading ()
    {
        // With an empty letters array the loop never runs and both objects stay visible.
        for (int i = 0; i < letters.Length; i++)
        {
            yield return new WaitForSeconds (0.02f);
            loading_text.text += letters[i];
            if (i == (letters.Length - 1))
            {
                yield return new WaitForSeconds (0.2f);
                background.SetActive(false);
                text.SetActive(false);
            }
        }
    }	
}
