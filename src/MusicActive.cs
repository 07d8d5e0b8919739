/*
 * Polls the saved "PlayerPrefs_Music" setting every frame: 0 pauses the AudioSource on each frame,
 * and 1 unpauses it once, on the first frame after startup or after the setting was 0.
 */
using UnityEngine;

public class MusicActive : MonoBehaviour
{
    private AudioSource AuSo;
    private bool musicOn;

	// Use this for initialization
	void Start ()
    {
        AuSo = gameObject.GetComponent<AudioSource>();
	}

	void Update ()
    {
		if(PlayerPrefs.GetInt("PlayerPrefs_Music") == 0)
        {
            musicOn = false;
            AuSo.Pause();
        }
        else if(PlayerPrefs.GetInt("PlayerPrefs_Music") == 1 && musicOn == false)
        {
            musicOn = true;
            AuSo.UnPause();
        }

	}
}
