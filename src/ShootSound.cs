using UnityEngine;

public class ShootSound : MonoBehaviour 
{
	public float delay;

	void OnEnable()
	{
		// Plays only the shot sound: first after one delay, then every delay seconds.
		InvokeRepeating ("CallShooting", delay, delay);
	}

	// Switched off, it stops, so switching it on again starts a single loop.
	void OnDisable()
	{
		CancelInvoke ();
	}

	void CallShooting()
	{
		Sounds.PlaySound (SoundsGame.shoot);
	}
}
