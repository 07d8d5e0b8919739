/*
 * Types the success message for the stored difficulty level into the attached TextMesh four
 * characters per frame, then unlocks SkipSuccessMessage, shows the click-anywhere prompt and
 * pulses it until ChangeDoFade stops it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TypingSuccessMessage : MonoBehaviour 
{
	private TextMesh textComp;
	public TextMesh[] introductionMessages;
	public char dot = '.';
    public AudioClip typeSound1;
    public AudioClip typeSound2;

    public AudioSource audioSource;

    public GameObject clickanywhere;

	private bool changed = false;
	private string message;
	private bool doFade = true;

    private SkipSuccessMessage skipsucessMessage;

	void Start()
	{
		textComp = GetComponent<TextMesh>();
        audioSource = GetComponent<AudioSource>();

        // No clamping here: the loaded level must be between 1 and the number of messages, as
        // level 1 reads index 0.
        message = introductionMessages[ES2.Load<int>("CurrentDifficultyLevel.txt")-1].text;
		
		textComp.text = string.Empty;
		
		changed = false;

        skipsucessMessage = FindObjectOfType(typeof(SkipSuccessMessage)) as SkipSuccessMessage;

		StartCoroutine(TypeText());
	}
	
	void FadeIn()
	{
		if (doFade)
			StartCoroutine(FadeIn_Enumerator());
	}
	
	IEnumerator FadeIn_Enumerator()
	{
		if (doFade)
		{
			LeanTween.alpha(clickanywhere, 1f, 0.95f);
			yield return new WaitForSeconds(0.95f);
		}
	}
	
	void FadeOut()
	{
		if (doFade)
		StartCoroutine(FadeOut_Enumerator());
	}
	
	IEnumerator FadeOut_Enumerator()
	{
		if (doFade)
		{
			LeanTween.alpha(clickanywhere, 0f, 0.95f);
			yield return new WaitForSeconds(0.95f);
			FadeIn();
		}
	}
	
	public void ChangeDoFade()
	{
		doFade = false;
	}
	
	IEnumerator TypeText()
	{
		// Each pass shows prefixes i to i+3 in one frame before the for step adds one more, so a
		// 6-character message shows 3 characters, then all 6.
		for (int i = 0; i <= message.Length; ++i)
		{
			textComp.text = message.Substring(0, i);
			++i;

			if (i <= message.Length)
			{
				textComp.text = message.Substring(0, i);
			}

			++i;
			
			if (i <= message.Length)
			{
				textComp.text = message.Substring(0, i);
			}

			++i;
			
			if (i <= message.Length)
			{
				textComp.text = message.Substring(0, i);
			}

            if (typeSound1 && typeSound2)
            {
                // Only draws of 1 or 2 out of 0 to 11 play a sound, and only with the sound
                // preference set to 1.
                int randNumberSound = UnityEngine.Random.Range(0, 12);
                if (changed == false && PlayerPrefs.GetInt("PlayerPrefs_SoundFx") == 1)
                {
                    if (randNumberSound == 1)
                    {
                        audioSource.PlayOneShot(typeSound1);
                    }

                    else
                    if (randNumberSound == 2)
                    {
                        audioSource.PlayOneShot(typeSound2);
                    }
                }
            }
			
			if (changed == false)
				yield return new WaitForEndOfFrame();
		}

        skipsucessMessage.ChangeCanClick();

        clickanywhere.SetActive(true);
		// Repeats every 2 s after 0.5 s; each FadeOut dims the prompt for 0.95 s then brightens it
		// for 0.95 s.
		InvokeRepeating("FadeOut", 0.5f, 2f);
	}
}
