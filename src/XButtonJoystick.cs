/*
 * Keeps a pressed flag for an on-screen X button: pointer down sets it when the point maps onto
 * the image's plane, pointer up clears it, and ChangeIsPressed lets other scripts set it directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class XButtonJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{	
	private Image jsImage;
    private bool isPressed;

    // Use this for initialization
    void Start () 
	{
		jsImage = GetComponent<Image>();
	}

    public virtual void OnPointerDown(PointerEventData ped)
    {
        Vector2 localpoint;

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

    /// <summary>
    /// Overrides the flag regardless of pointer state; a later pointer up still clears it.
    /// </summary>
    public void ChangeIsPressed(bool changeTo)
    {
        isPressed = changeTo;
    }

    public bool ReturnIsPressed()
    {
        return isPressed;
    }
}
