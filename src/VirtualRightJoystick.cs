using UnityEngine;

/// <summary>
/// The right on-screen stick. It reads input as the left one does.
/// </summary>
public class VirtualRightJoystick : VirtualLeftJoystick
{
	// Only the touch counts here, not the keyboard axes that Horizontal and Vertical fall back to.
	public bool IsPushed()
	{
		return inputVector.magnitude > 0.0f;
	}
}
