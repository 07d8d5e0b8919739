/*
 * Opens this game's store page when the object is clicked.
 */
using UnityEngine;

public class RateGameover : MonoBehaviour {

	// Use this for initialization
	void Start()
    {	
	}

    void OnMouseDown()
    {
        Application.OpenURL ("market://details?id=com.torrotec.radarwarfare");
    }
}
