/*
 * Switches the saved auto-attack setting between 0 and 1 from a radar-style menu and shows the
 * matching On or Off button. A click turns the Radar back to 0 degrees from 30, 60 or 90, taking
 * longer for a larger angle. A click while the radar already sits at 0 flips the setting, and so
 * does Enter, Return or Space while it rests at 0. The flip runs in AutoAttackCoroutine, which
 * reopens canClick half a second after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoAttackOnOff : MonoBehaviour {

    public GameObject Radar;
    public GameObject OnButton;
    public GameObject OffButton;
    public GameObject triangle;
    /// <summary>
    /// Guards only the keyboard path. It is cleared when a key toggle starts and set again at the
    /// end of AutoAttackCoroutine.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Duration in seconds of each half of the triangle nudge started on click.
    /// </summary>
    private float time = 0.15f;

	void Start () 
    {
	}

    /// <summary>
    /// A missing key reads as 0, so Off shows. A stored value other than 0 or 1 leaves both buttons
    /// as they are.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 0)
        {
            OffButton.SetActive(true);
            OnButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 1)
        {
            OnButton.SetActive(true);
            OffButton.SetActive(false);
        }
    }

    void Update ()
    {
        // The angle is rounded to whole degrees, so it matches when the radar is within half a
        // degree of 0.
        if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            //Enter
            if (Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Space))
            {
                if (canClick)
                {
                    Sounds.PlaySound(SoundsGame.menuChoose);
                    StartCoroutine(AutoAttackCoroutine());
                    canClick = false;
                    
                }
            }
        }
    }

    void OnMouseDown ()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);
        StartCoroutine(TriangleControl(4f, time));
        if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
        {
            StartCoroutine(AutoAttackCoroutine());
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            LeanTween.rotateZ(Radar, 0, 0.4f).setEase(LeanTweenType.easeOutBack);
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
        {
            LeanTween.rotateZ(Radar, 0, 0.6f).setEase(LeanTweenType.easeOutBack);
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
        {
            LeanTween.rotateZ(Radar, 0, 0.8f).setEase(LeanTweenType.easeOutBack);
        }
    }

    private IEnumerator AutoAttackCoroutine ()
    {
        yield return new WaitForSeconds (0.1f);

        // After the 0.1 s delay, 0 becomes 1 and 1 becomes 0. Any other value stays, and the
        // buttons below are then left unchanged.
        if (PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 0)
        {
            PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 1);
        }
        else if (PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 1)
        {
            PlayerPrefs.SetInt("PlayerPrefs_AutoAttack", 0);
        }

        if (PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 0)
        {
            OffButton.SetActive(true);
            OnButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 1)
        {
            OnButton.SetActive(true);
            OffButton.SetActive(false);
        }

        // Keeps canClick false another 0.4 s, so a held key repeats the toggle at most about once
        // every half second.
        yield return new WaitForSeconds (0.4f);
        canClick = true;
    }

    /// <summary>
    /// Moves the triangle out to to + 1.4, then back to to + 0.4, each over timeT seconds. With to
    /// 4 and timeT 0.15 it goes to 5.4, then settles at 4.4.
    /// </summary>
    private IEnumerator TriangleControl (float to, float timeT)
    {
        to += 0.4f;
        LeanTween.moveLocalX(triangle, to + 1, timeT);
        yield return new WaitForSeconds (timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }

}
