/*
 * Every 0.5 seconds, turns off the GlitchEffect on cam_pro if it is on.
 */
using UnityEngine;

public class DisableGE : MonoBehaviour {

    public GlitchEffect ge;
	public GameObject cam_pro;

	void Start () {
        // Works even though ge is fetched after scheduling, because the first call waits 0.5 s.
        InvokeRepeating("Disable", 0.5f, 0.5f);       
        ge = cam_pro.GetComponent<GlitchEffect>();
	}

	void Disable()
	{
        if(ge.enabled)
		{
	      ge.enabled = false;
		}
	}
}
