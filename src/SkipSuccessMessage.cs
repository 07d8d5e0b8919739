using UnityEngine;

/// <summary>
/// Success message screen. Once the message is typed, an X or O press stops the prompt's fading
/// and opens the ship choice.
/// </summary>
public class SkipSuccessMessage : MonoBehaviour {

    private bool canClick;

    private MenuTransition menuTransition;
    private TypingSuccessMessage typingSuccessMessage;
    private XButtonJoystick xButtonJoystick;
    private OButtonJoystick oButtonJoystick;

    private void Start()
    {
        menuTransition = (MenuTransition) FindObjectOfType(typeof(MenuTransition));
        typingSuccessMessage = (TypingSuccessMessage) FindObjectOfType(typeof(TypingSuccessMessage));
        xButtonJoystick = (XButtonJoystick) FindObjectOfType(typeof(XButtonJoystick));
        oButtonJoystick = (OButtonJoystick) FindObjectOfType(typeof(OButtonJoystick));
    }

    private void Update()
    {
        if(canClick && (xButtonJoystick.ReturnIsPressed() || oButtonJoystick.ReturnIsPressed()))
        {
            // Cleared first, so a held press opens the ship choice only once.
            canClick = false;

            typingSuccessMessage.ChangeDoFade();
            menuTransition.ChangeMainToChoose();
        }
    }

    public void ChangeCanClick()
    {
        canClick = true;
    }
}
