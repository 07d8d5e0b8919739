/*
 * Handles a click on the Settings entry: plays the choose sound, bounces the triangle and
 * highlights entry 2. A Radar z angle of 30 marks this entry, so a click while it rests there
 * opens the settings screen. From any other stop the Radar tweens to 30 instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickSettings : MonoBehaviour {

    public GameObject Radar;
    public GameObject triangle;
    public GameObject Settings;

    private MenuTransition menuTransition;
    private MainMenu_Selected mm_Selected;
    private float time = 0.15f;

    private void Start()
    {
        menuTransition = (MenuTransition) FindObjectOfType(typeof(MenuTransition));
        mm_Selected = (MainMenu_Selected) FindObjectOfType(typeof(MainMenu_Selected));
    }

    private void OnMouseDown()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);
        
        // Uses the time stored by the last click, 0.15 s on the first.
        StartCoroutine(TriangleControl(3.8f, time));

        mm_Selected.Resize(2);

        // From 0 and from 60 the Radar is one 30-degree stop away, so both use a 0.4 s tween; from
        // 90 it is two stops, 0.6 s.
        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            time = 0.3f;
            LeanTween.rotateZ(Radar, 30.0f, 0.4f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            menuTransition.ChangeMainToSettings();
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            time = 0.3f;
            LeanTween.rotateZ(Radar, 30.0f, 0.4f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            time = 0.5f;
            LeanTween.rotateZ(Radar, 30.0f, 0.6f).setEase(LeanTweenType.easeOutBack);
        }
    }

    /// <summary>
    /// From 3.8 the triangle goes to local x 5.2, then settles at 4.2 after timeT.
    /// </summary>
    private IEnumerator TriangleControl(float to, float timeT)
    {
        to += 0.4f;
        
        LeanTween.moveLocalX(triangle, to + 1.0f, timeT);
        yield return new WaitForSeconds(timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }
}
