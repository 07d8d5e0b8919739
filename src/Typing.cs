/*
 * Types out the text a TextMesh starts with, one letter at a time after a half-second delay,
 * playing one of two clips at random for each letter. It then appends four dots half a second
 * apart, followed by "[OK]".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Typing : MonoBehaviour 
{
    [Space(10)]
    public float   letterPause = 0.2f;
    public string  message;
    public Sprite  okSprite;

    public TextMesh textComp;

    public char    dot = '.';
    string         message2 = "[OK]";

    [Space(10)]
    public AudioClip typeSound1;
    public AudioClip typeSound2;
    public AudioSource audioSource;

	void Start () 
    {
        // Start replaces any inspector-assigned textComp and audioSource with components from this
        // object. It also replaces message with the mesh's text.
        textComp = GetComponent<TextMesh>();
        audioSource = GetComponent<AudioSource>();

        message = textComp.text;
        textComp.text = string.Empty;

        StartCoroutine(CallRoutine());
	}

    IEnumerator CallRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(TypeText ());
    }

    IEnumerator TypeText() 
    {
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;

            if (typeSound1 && typeSound2)
            {
                // The integer Random.Range excludes its upper bound, so rnd is 0 or 1 and each
                // clip plays about half the time.
                int rnd = Random.Range(0, 2);

                if (rnd == 1)
                {
                    audioSource.PlayOneShot(typeSound1);    
                }
                else
                {
                    audioSource.PlayOneShot(typeSound2);
                }   
            }
            
            // Each letter costs one frame plus letterPause, so a 10-letter message takes just over
            // 2 s at 0.2.
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }

        for (int i=0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.5f);

            textComp.text += dot;    
        }
        
        foreach (char letter in message2.ToCharArray())
        {
            textComp.text += letter;
            // "[OK]" appears one character per frame, with no pause and no sound.
            yield return 0;
        }
    }
}
