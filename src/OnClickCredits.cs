/*
 * Handles a click on the Credits menu entry: plays the choose sound, has MainMenu_Selected
 * highlight entry 3 and bounces the triangle marker. The Radar's z angle marks the current entry
 * (0, 30, 60 or 90 degrees). At 60 the credits screen opens; from any other stop the Radar tweens
 * to 60, so the first click selects and the second confirms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickCredits : MonoBehaviour {

    public GameObject Radar;
    public GameObject triangle;
    public GameObject Credits;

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

        mm_Selected.Resize(3);

        // Uses the time left by the previous click (0.15 s on the first), because only the
        // branches below change it.
        StartCoroutine(TriangleControl(3.7f, time));

        // The angle is rounded, so an angle just under or above a whole stop matches it.
        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            // Stored for the next click's bounce and sized to the turn just made, 60 degrees from
            // here.
            time = 0.7f;
            LeanTween.rotateZ(Radar, 60.0f, 0.6f).setEase(LeanTweenType.easeOutBack);
        }

        // The checks read the live angle one after another; a click mid-tween, off every stop,
        // matches none of them.
        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            time = 0.5f;
            LeanTween.rotateZ(Radar, 60.0f, 0.4f).setEase(LeanTweenType.easeOutBack);
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            // Reached only when the Radar already rests on this entry.
            menuTransition.ChangeMainToCredits();
        }

        if(Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            time = 0.5f;
            LeanTween.rotateZ(Radar, 60.0f, 0.4f).setEase(LeanTweenType.easeOutBack);
        }
    }

    /// <summary>
    /// Moves the triangle to to + 1.4, waits timeT, then settles at to + 0.4; for Credits, 3.7
    /// gives local x 5.1, then 4.1.
    /// </summary>
    private IEnumerator TriangleControl(float to, float timeT)
    {
        to += 0.4f;
        
        LeanTween.moveLocalX(triangle, to + 1.0f, timeT);
        yield return new WaitForSeconds(timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }
}
