/*
 * Tracks whether an on-screen button is held: a pointer press sets the flag, a release clears it,
 * and other scripts poll it through ReturnIsPressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OButtonJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private Image jsImage;
    private bool isPressed;

    // Use this for initialization
    void Start () 
	{
        isPressed = false;
		jsImage = GetComponent<Image>();
	}

    public virtual void OnPointerDown(PointerEventData ped)
    {
        Vector2 localpoint;

        // The press counts only when the screen point maps onto the image's rect plane.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(jsImage.rectTransform,
            ped.position, ped.pressEventCamera, out localpoint))
        {
                isPressed = true;
        }
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        isPressed = false;
    }

    public bool ReturnIsPressed()
    {
        return isPressed;
    }
}
