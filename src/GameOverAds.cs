using UnityEngine;
using UnityEngine.Advertisements;

public class GameOverAds : MonoBehaviour
{
	// Start is called before the first frame update
    void Start()
    {
	    // Runs once when this object starts, so one advert per load.
	    Advertisement.Show();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
