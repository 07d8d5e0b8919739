/*
 * Plays this object's AudioSource with fades. Start raises the volume from startVolume in steps of
 * 0.004, one per waitTime. The two fade-outs lower it by 0.004 per step, or by 0.012 for game
 * over. Play, UnPause and the start of FadeIn follow the saved "PlayerPrefs_Music" setting, where
 * 0 means off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour
{
    public float totalMusicVolume, waitTime, startVolume;
  
    AudioSource aSource;

    // Use this for initialization
    void Start ()
    {
        aSource = gameObject.GetComponent<AudioSource>();
        StartCoroutine(FadeIn());
    }

    public void Pause ()
    {
        aSource.Pause();
    }

    public void UnPause ()
    {
        if(PlayerPrefs.GetInt("PlayerPrefs_Music") != 0)
            aSource.UnPause();
    }

    public void StartMusic()
    {
        if (PlayerPrefs.GetInt("PlayerPrefs_Music") != 0)
            aSource.Play();
    }

    public void ChangeVolume(float a)
    {
        // Fetches the AudioSource again so that a call made before Start has run still has one.
        aSource = gameObject.GetComponent<AudioSource>();
        aSource.volume = a;
    }

    public void CallFadeOut ()
    {
        StartCoroutine(FadeOut());
    }

    public void CallFadeOutGameOver ()
    {
        StartCoroutine(FadeOutGameOver());
    }
    
    IEnumerator FadeIn()
    {
        aSource.volume = startVolume;

        // With music off the source is paused, yet the loop below still raises the volume, so a
        // later UnPause plays at the raised level.
        if (PlayerPrefs.GetInt("PlayerPrefs_Music") == 0)
            aSource.Pause();
        else
        aSource.Play();

        // Stops after the first step that passes totalMusicVolume: from 0 to 0.5 with waitTime
        // 0.05, that is about 126 steps, roughly 6.3 seconds.
        while (aSource.volume <= totalMusicVolume)
        {
            aSource.volume += 0.004f;
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator FadeOut()
    {
        // The volume is clamped at 0, so these loops end when it reaches 0.
        while (aSource.volume > 0.0f)
        {
            aSource.volume -= 0.004f;
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator FadeOutGameOver()
    {
        while (aSource.volume > 0.0f)
        {
            // Three times the normal step: from volume 1 the fade takes about 84 steps instead of
            // 250.
            aSource.volume -= 0.012f;
            yield return new WaitForSeconds(waitTime);
        }
    }
}
