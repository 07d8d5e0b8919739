/*
 * Survives scene loads. When the application is asked to quit, it calls Application.CancelQuit and
 * shows the message object.
 */
using UnityEngine;

public class QuitController : MonoBehaviour {


    public GameObject message;
    
    private void Start()
    {
		DontDestroyOnLoad(this.gameObject);
    }

    private void OnApplicationQuit()
    {
        Application.CancelQuit();
        message.SetActive(true);
    }
}
