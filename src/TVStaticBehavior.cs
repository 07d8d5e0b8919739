/*
 * Sweeps _staticWave from world y 10 down to local y -10 over two seconds, at random moments. The
 * start delay (0 to 2 s) and the repeat interval (2 to 5 s) are drawn once in Start. Each call
 * then has an even chance to sweep.
 */
using UnityEngine;

public class TVStaticBehavior : MonoBehaviour {

    public GameObject _staticWave;

	void Start () 
    {
        _staticWave.transform.position = new Vector2(0f, 10f); 
        InvokeRepeating("doTVEnvy", UnityEngine.Random.Range(0f,2f), UnityEngine.Random.Range(2f, 5f));
	}

    void doTVEnvy ()
    {
        float randam = UnityEngine.Random.Range(0f, 100f);
        if (randam >= 50f)
        {
            _staticWave.transform.position = new Vector2(0f, 10f);
            LeanTween.moveLocalY(_staticWave, -10f, 2f);
        }
    }
}
