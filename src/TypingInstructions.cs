/*
 * Types an instruction message into the attached TextMesh four characters per frame, then unlocks
 * OnClickInstructions, shows the click-anywhere prompt and pulses its alpha until ChangeDoFade
 * stops it. Start picks the message from the stored difficulty level, or the endless text when
 * EndlessMode is 1.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TypingInstructions : MonoBehaviour 
{
	public TextMesh[] introductionMessages;
    public TextMesh endlessModeText;

    public char dot = '.';

    public AudioClip typeSound1, typeSound2;

    public GameObject clickanywhere;

	private bool changed = false;
	private TextMesh textComp; 	
	private string message;
	private bool doFade = true;

    private AudioSource audioSource;

    private OnClickInstructions onClickInstructions;

	void Start()
	{
        textComp = GetComponent<TextMesh>();
        audioSource = GetComponent<AudioSource>();
		
		textComp.text = string.Empty;
		
		int currentDifficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");
		
		// Values outside 1 to 3 become 1, keeping the index at 0 to 2 (a stored 5 shows the first
		// message), so three entries are needed.
		if (currentDifficultyLevel <= 0)
        {
            currentDifficultyLevel = 1;
        }
		
		if (currentDifficultyLevel > 3)
        {
            currentDifficultyLevel = 1;
        }

        if (PlayerPrefs.GetInt("EndlessMode") != 1)
        {

            message = introductionMessages[currentDifficultyLevel - 1].text;
        }
        else
        {
            message = endlessModeText.text;
        }

        onClickInstructions = FindObjectOfType(typeof(OnClickInstructions)) as OnClickInstructions;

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
		// Each pass reveals prefixes of length i to i+3 within one frame and the for step moves on
		// by one more, so four characters appear per frame; a 10-character message shows 3, 7,
		// then 10.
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
                // Range(0, 12) excludes 12, so each sound has a 1 in 12 chance per pass when the
                // sound preference is 1.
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

        onClickInstructions.ChangeCanClick();

        clickanywhere.SetActive(true);
        // FadeOut fades to 0 over 0.95 s and then FadeIn back to 1 over 0.95 s, fitting within the
        // 2 s repeat.
        InvokeRepeating("FadeOut", 0.5f, 2f);
	}
}
