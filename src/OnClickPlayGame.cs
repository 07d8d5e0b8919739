/*
 * Handles a click on the Play entry: plays the choose sound, highlights entry 1 and bounces the
 * triangle. A Radar z angle of 0 marks this entry, so a click while it rests there opens the game
 * mode screen. From 30, 60 or 90 degrees it tweens back to 0 in 0.4, 0.6 or 0.8 s instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickPlayGame : MonoBehaviour {

    public GameObject Radar;
    public GameObject triangle;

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
        
        mm_Selected.Resize(1);

        // Uses the time from the last click. The branches below store 0.3, 0.5 or 0.7 s, scaled by
        // how far the Radar had to turn.
        StartCoroutine(TriangleControl(3.0f, time));

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            menuTransition.ChangeMainToGameMode();
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            // One 30-degree stop away; each extra stop adds 0.2 s to both the tween and the stored
            // time.
            time = 0.3f;
            LeanTween.rotateZ(Radar, 0.0f, 0.4f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            time = 0.5f;
            LeanTween.rotateZ(Radar, 0.0f, 0.6f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            time = 0.7f;
            LeanTween.rotateZ(Radar, 0.0f, 0.8f).setEase(LeanTweenType.easeOutBack);
        }
    }

    private IEnumerator TriangleControl(float to, float timeT)
    {
        // From 3.0 the triangle goes to local x 4.4, then settles at 3.4 after timeT.
        to += 0.4f;
        
        LeanTween.moveLocalX(triangle, to + 1.0f, timeT);
        yield return new WaitForSeconds(timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }
}
