/*
 * Moves the ship each physics step from the virtual left joystick and keeps it inside screen-space
 * margins. Holding LeftShift or the right bumper switches to sprint speed, and ChangeShipSpeed and
 * NormalizeShipSpeed set a dash flag. They also pass that state on to the child PlayerHit.
 */
using UnityEngine;
using Facebook.Unity;
using InControl;

public class ShipMovement : MonoBehaviour 
{
	public float sprintSpeed;
	public float normalSpeed;

    bool isDashing;
	float speed;
	Vector3 mouse_pos;
	Vector3 object_pos;
	Quaternion qTo;
	PlayerHit playerHit;

	VirtualLeftJoystick virtualLeftJoystick;
	VirtualRightJoystick virtualRightJoystick;

	void Start()
	{
		playerHit = GetComponentInChildren<PlayerHit> ();

		virtualLeftJoystick = GameObject.FindObjectOfType (typeof(VirtualLeftJoystick)) as VirtualLeftJoystick;
		virtualRightJoystick = GameObject.FindObjectOfType (typeof(VirtualRightJoystick)) as VirtualRightJoystick;
	}

	// Special Ship Mobility. Problem ---> two joystick controllers
	void FixedUpdate () 
	{
		// The ship's world position is converted to pixels so the edge checks below can compare it
		// with Screen.width and Screen.height.
		Vector3 currentShipPosition = Camera.main.WorldToScreenPoint (transform.position);

		if (Input.GetKey (KeyCode.LeftShift) || InputManager.ActiveDevice.GetControl (InputControlType.RightBumper)) 
		{
			speed = sprintSpeed * Time.deltaTime;
		} 

		else 
		{
			speed = normalSpeed * Time.deltaTime;
		}

		// A dash overrides both the sprint and the normal choice with 85% of sprint speed.
		if (isDashing) 
		{
			speed = sprintSpeed * Time.deltaTime * 0.85f;
		}

		// The right limit is width minus width/9.7, so on a 970-pixel screen it is 870. On each
		// axis the ship moves only while inside its margin, at speed times 1.5 times the stick's
		// magnitude.
		if (currentShipPosition.x < Screen.width - Screen.width/9.7f && virtualLeftJoystick.Horizontal() > 0)
		{
			transform.Translate (Vector2.right * speed * 1.5f * Mathf.Abs(virtualLeftJoystick.Horizontal()), Space.World);
		}

		// The left limit is width minus width/1.12, about 10.7% of the width in from the left
		// edge.
		if (currentShipPosition.x > Screen.width - Screen.width/1.12f && virtualLeftJoystick.Horizontal() < 0)
		{
			transform.Translate (Vector2.left * speed * 1.5f * Mathf.Abs(virtualLeftJoystick.Horizontal()), Space.World);
		}

		if (currentShipPosition.y <= Screen.height - Screen.height/8.05f && virtualLeftJoystick.Vertical() > 0)
		{
			transform.Translate (Vector2.up * speed * 1.5f * Mathf.Abs(virtualLeftJoystick.Vertical()), Space.World);
		}

		if (currentShipPosition.y >= Screen.height - Screen.height/1.155f && virtualLeftJoystick.Vertical() < 0)
		{
			transform.Translate (Vector2.down * speed * 1.5f * Mathf.Abs(virtualLeftJoystick.Vertical()), Space.World);
		}

	}

	public void ChangeShipSpeed()
	{
		playerHit.ChangeIsDashing ();
		isDashing = true;
	}

	public void NormalizeShipSpeed()
	{
		playerHit.NormalizeIsDashing ();
		isDashing = false;
	}

}
