/*
 * Handles a click on the Quit entry: plays the choose sound, highlights entry 4 and bounces the
 * triangle. A Radar z angle of 90 marks this entry, so a click while it rests there quits the
 * application. From 0, 30 or 60 degrees it tweens to 90 in 0.8, 0.6 or 0.4 s instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickQuit : MonoBehaviour {

    public GameObject Radar;
    public GameObject triangle;
    
    private MainMenu_Selected mm_Selected;
    private float time = 0.15f;

    private void Start()
    {
        mm_Selected = (MainMenu_Selected) FindObjectOfType(typeof(MainMenu_Selected));
    }

    private void OnMouseDown()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);

        mm_Selected.Resize(4);

        // Uses the time from the last click; 0.7 s is stored after turning from 0, 0.5 s from 30
        // and 0.3 s from 60.
        StartCoroutine(TriangleControl(2.5f, time));

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            time = 0.7f;
            LeanTween.rotateZ(Radar, 90.0f, 0.8f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            time = 0.5f;
            LeanTween.rotateZ(Radar, 90.0f, 0.6f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            time = 0.3f;
            LeanTween.rotateZ(Radar, 90.0f, 0.4f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            // Quit is requested only from this resting stop. A live QuitController's
            // OnApplicationQuit runs on this request.
            Application.Quit();
        }
    }

    /// <summary>
    /// From 2.5 the triangle goes to local x 3.9, then settles at 2.9 after timeT.
    /// </summary>
    private IEnumerator TriangleControl(float to, float timeT)
    {
        to += 0.4f;
        
        LeanTween.moveLocalX(triangle, to + 1.0f, timeT);
        yield return new WaitForSeconds(timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }
}
