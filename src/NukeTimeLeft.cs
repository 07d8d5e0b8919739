/*
 * Counts time down each frame and shows it rounded to two decimals, or empty text once it reaches
 * zero. ChangeTime restarts the countdown from a new value.
 */
using UnityEngine;
using System;

public class NukeTimeLeft : MonoBehaviour {

    public float time;
    private TextMesh textToAdd;

	// Use this for initialization
	void Start () {
        textToAdd = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        time -= Time.deltaTime;
        if (time > 0)
        {
            // For example, 3.456 is shown as 3.46.
            textToAdd.text = ((float)Math.Round(time, 2)).ToString();
        }
        else
        {
            textToAdd.text = string.Empty;
        }
	}

    public void ChangeTime (float timeToAdd)
    {
        time = timeToAdd;
    }
}
