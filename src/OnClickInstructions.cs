/*
 * Runs the step from the intro box to the controls screen. After another component calls
 * ChangeCanClick, the next X or O joystick press fades out the intro box and texts, then hides
 * them. It then fades the props out, fades the instructions in and asks MenuTransition to load the
 * level. canClick lets each ChangeCanClick start the sequence once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnClickInstructions : MonoBehaviour {

    public GameObject[] instructions;
    public GameObject[] props;
    public GameObject box;
    public GameObject introductionText_EN;
    public GameObject introductionText_PT;
    public GameObject clickAnywhereText;
    
    private bool finishedRushing;
    private bool finishedControls;
    private bool canClick;

    private MenuTransition menuTransition;
    private TypingInstructions typingInstructions;
    private XButtonJoystick xButtonJoystick;
    private OButtonJoystick oButtonJoystick;

    private void Start()
    {
        menuTransition = (MenuTransition) FindObjectOfType(typeof(MenuTransition));
        typingInstructions = (TypingInstructions) FindObjectOfType(typeof(TypingInstructions));
        xButtonJoystick = (XButtonJoystick) FindObjectOfType(typeof(XButtonJoystick));
        oButtonJoystick = (OButtonJoystick) FindObjectOfType(typeof(OButtonJoystick));

        finishedRushing = false;
        finishedControls = false;
    }

    private void Awake()
    {
        // Awake runs before Start, so the instructions are hidden and input is locked before the
        // joystick references are found.
        canClick = false;

        for(int i = 0; i < instructions.Length; i++)
        {
            instructions[i].SetActive(false);
        }
    }

    private void Update()
    {
        if(xButtonJoystick.ReturnIsPressed() || oButtonJoystick.ReturnIsPressed())
        {
            if(canClick)
            {
                // Cleared at once because a press can last several frames, and each such frame
                // would otherwise start another coroutine.
                canClick = false;

                menuTransition.canClick = true;
                StartCoroutine(HideAndShowControls());
            }
        }
    }

    public void ChangeCanClick()
    {
        canClick = true;
    }

    private IEnumerator HideAndShowControls()
    {
        typingInstructions.ChangeDoFade();
        LeanTween.alpha(box, 0.0f, 0.5f);
        
        // Any language_prefs value other than "english" picks introductionText_PT.
        if(PlayerPrefs.GetString("language_prefs") == "english")
        {
            LeanTween.alpha(introductionText_EN, 0.0f, 0.5f);
        }
        else
        {
            LeanTween.alpha(introductionText_PT, 0.0f, 0.5f);
        }
        
        LeanTween.alpha(clickAnywhereText, 0.0f, 0.5f);

        // Waits out the 0.5 s fades before deactivating, so the objects fade rather than vanish.
        yield return new WaitForSeconds(0.5f);

        box.SetActive(false);
        
        // Reads the preference again so that the text turned off is the same one that was faded.
        if(PlayerPrefs.GetString("language_prefs") == "english")
        {
            introductionText_EN.SetActive(false);
        }
        else
        {
            introductionText_PT.SetActive(false);
        }
        
        clickAnywhereText.SetActive(false);

        for(int i = 0; i < props.Length; i++)
        {
            LeanTween.alpha(props[i], 0.0f, 0.5f);
        }

        for(int i = 0; i < instructions.Length; i++)
        {
            // Activated before its alpha tween, since Awake left every instruction inactive.
            instructions[i].SetActive(true);
            LeanTween.alpha(instructions[i], 1.0f, 0.3f);
        }

        finishedControls = true;
        // LoadLevel is called as soon as the 0.3 s fade-ins start, without waiting for them.
        menuTransition.LoadLevel();
    }
}
