/*
 * Plays the sonar sound on wake and tweens the object to half scale and full opacity.
 */
using UnityEngine;

public class BossSpawnBehavior : MonoBehaviour
{

	private void Awake()
	{
		Sounds.PlaySound(SoundsGame.sonar);

		//Spawn
		LeanTween.scale(gameObject, new Vector3(0.5f, 0.5f, 1f), 0.1f);
		LeanTween.alpha(gameObject, 1f, 1f);
	}
}
