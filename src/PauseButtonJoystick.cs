/*
 * Holds a pressed flag for an on-screen pause button, set by a pointer press mapping onto the
 * image's plane and read or reset via ReturnIsPressed and ChangeIsPressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseButtonJoystick : MonoBehaviour, IPointerDownHandler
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

    /// <summary>
    /// The event system does not call this, since the class implements only IPointerDownHandler.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData ped)
    {
        isPressed = false;
    }

    public void ChangeIsPressed(bool changeTo)
    {
        isPressed = changeTo;
    }

    public bool ReturnIsPressed()
    {
        return isPressed;
    }
}
