/*
 * Turns drags on an on-screen stick into a direction of length at most 1 and moves the knob image
 * to match, resetting both on release. Horizontal and Vertical fall back to the Input axes while
 * the stick's component is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualLeftJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	private Image backgroundImage;
	private Image joystickImage;
	protected Vector3 inputVector;

	// Use this for initialization
	void Start () 
	{
		backgroundImage = GetComponent<Image>();
		joystickImage = transform.GetChild(0).GetComponent<Image>();
	}

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 localpoint;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundImage.rectTransform, 
            ped.position, ped.pressEventCamera, out localpoint))
        {

            // Dividing by the rect size gives a fraction of its width and height, and *2-1 maps
            // 0..1 to -1..1; a point 75 across a 100-wide rect gives 0.5.
            localpoint.x = localpoint.x / backgroundImage.rectTransform.sizeDelta.x;
            localpoint.y = localpoint.y / backgroundImage.rectTransform.sizeDelta.y;

            // Vertical input is kept in z; Vertical and Angle read it from there.
            inputVector = new Vector3(localpoint.x * 2 - 1, 0, localpoint.y * 2 - 1);
            // Longer vectors are scaled to length 1, so a corner (1, 1) becomes about (0.71,
            // 0.71).
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            // The knob moves at most a third of the background size from its anchor.
            joystickImage.rectTransform.anchoredPosition = new Vector3(
                inputVector.x * (backgroundImage.rectTransform.sizeDelta.x / 3),
                inputVector.z * (backgroundImage.rectTransform.sizeDelta.y / 3));
        }
    }

	public virtual void OnPointerDown(PointerEventData ped)
	{
		OnDrag(ped);
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{
		inputVector = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
	}

	public float Horizontal()
	{
		if (inputVector.x != 0)
		return inputVector.x;
		
		else
		return Input.GetAxis("Horizontal");
	}

	public float Vertical()
	{
		if (inputVector.z != 0)
			return inputVector.z;
		else
			return Input.GetAxis("Vertical");
	}

	public Vector2 Angle()
	{
		return new Vector2(inputVector.x, inputVector.z);
	}
}
