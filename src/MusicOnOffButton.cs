/*
 * Toggles the music setting from the settings screen, where the shared radar dial at 30 degrees
 * marks this item. The X button toggles it while the dial is at 30. A mouse click on this object
 * toggles at 30 and otherwise turns the dial to 30. MusicCoroutine flips "PlayerPrefs_Music"
 * between 0 and 1 and shows the matching On or Off object; MusicActive and MusicController read
 * the same key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicOnOffButton : MonoBehaviour
{
    public GameObject Radar, OnButton, OffButton, triangle;

    private float time = .15f;

    XButtonJoystick xButtonJoystick;

    private bool canClick = true;

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so the Off object shows on first launch.
        if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 0)
        {
            OffButton.SetActive(true);
            OnButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 1)
        {
            OnButton.SetActive(true);
            OffButton.SetActive(false);
        }

        xButtonJoystick = FindObjectOfType(typeof(XButtonJoystick)) as XButtonJoystick;
    }

    void Update()
    {
        // canClick is cleared here and set again only about 0.5 s later, at the end of
        // MusicCoroutine, so holding the button toggles once.
        if ((Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30 && xButtonJoystick.ReturnIsPressed()) && canClick)
        {
            Sounds.PlaySound(SoundsGame.menuChoose);
            StartCoroutine(MusicCoroutine());
            canClick = false;
        }
    }

    /// <summary>
    /// Unity calls OnMouseDown only on objects that have a Collider.
    /// </summary>
    void OnMouseDown()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);

        // The marker goes to 4.4 and settles at 3.4, taking 0.15 s each way.
        StartCoroutine(TriangleControl(3, time));

        if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 0)
            LeanTween.rotateZ(Radar, 30, .4f).setEase(LeanTweenType.easeOutBack);
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 30)
        {
            StartCoroutine(MusicCoroutine());
        }
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 60)
            LeanTween.rotateZ(Radar, 30, .4f).setEase(LeanTweenType.easeOutBack);
        else if (Mathf.RoundToInt(Radar.transform.rotation.eulerAngles.z) % 360 == 90)
            LeanTween.rotateZ(Radar, 30, .6f).setEase(LeanTweenType.easeOutBack);
    }

    IEnumerator MusicCoroutine()
    {
        yield return new WaitForSeconds(.1f);

        // A value other than 0 or 1 is left as it is, and neither object changes below.
        if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 0)
            PlayerPrefs.SetInt("PlayerPrefs_Music", 1);
        else if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 1)
            PlayerPrefs.SetInt("PlayerPrefs_Music", 0);

        if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 0)
        {
            OffButton.SetActive(true);
            OnButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 1)
        {
            OnButton.SetActive(true);
            OffButton.SetActive(false);
        }

        yield return new WaitForSeconds(.4f);
        canClick = true;
    }

    IEnumerator TriangleControl(float to, float timeT)
    {
        to += .4f;
        LeanTween.moveLocalX(triangle, to + 1, timeT);

        yield return new WaitForSeconds(timeT);
        LeanTween.moveLocalX(triangle, to, timeT);
    }
}
