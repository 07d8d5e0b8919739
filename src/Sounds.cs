using UnityEngine;

public enum SoundsGame
{
	shoot,
	sonar,
	menuChoose,
	explosion,
	playerExplosion
}

/// <summary>
/// Holds one clip for each SoundsGame value and plays it once through this object's AudioSource
/// while PlayerPrefs_SoundFx is 1.
/// </summary>
public class Sounds : MonoBehaviour
{
	public AudioClip shoot, sonar, menuChoose, explosion, playerExplosion;

	public static void PlaySound(SoundsGame sound)
	{
		Sounds sounds = FindObjectOfType(typeof(Sounds)) as Sounds;

		// Nothing plays with the sound effects off or with no Sounds object in the scene.
		if (sounds != null && PlayerPrefs.GetInt("PlayerPrefs_SoundFx") == 1)
		{
			// In SoundsGame order.
			AudioClip[] clips = { sounds.shoot, sounds.sonar, sounds.menuChoose, sounds.explosion, sounds.playerExplosion };
			sounds.GetComponent<AudioSource>().PlayOneShot(clips[(int)sound]);
		}
	}
}
