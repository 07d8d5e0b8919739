using UnityEngine;

public class ShootSound : MonoBehaviour 
{
	public float delay;

	void OnEnable()
	{
		// Plays only the shot sound: first after one delay, then every delay seconds.
		InvokeRepeating ("CallShooting", delay, delay);
	}

	void CallShooting()
	{
		Sounds.PlaySound (SoundsGame.shoot);
	}
}
