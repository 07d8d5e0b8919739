using UnityEngine;
using System.Collections;

public class ShipShot : MonoBehaviour {

	public GameObject[] _shootStyles;
	public Transform _parent;
    public float _instSpeed;

    private PointsController pointsController;

	void OnEnable () 
	{
		StartCoroutine (ShootControl());
        // Assigned before Shoot first runs, because the coroutine waits 0.5 s first.
        pointsController = GameObject.FindObjectOfType(typeof(PointsController)) as PointsController;
    }

    // Switching the gun off stops its fire loop; switching it on starts it again.
    void OnDisable ()
    {
        CancelInvoke ();
    }

    void Shoot()
    {
		Debug.Log ("Fez");

		Sounds.PlaySound (SoundsGame.shoot);
        pointsController.AddPoints();

        Instantiate (_shootStyles[0], transform.position, Quaternion.identity);
	}

	// Corrotina para controlar o código de disparo

	IEnumerator ShootControl() 
	{
		yield return new WaitForSeconds (0.5f);

		// The first shot comes 0.5 + _instSpeed seconds after the gun is switched on, then one every
		// _instSpeed. Each shot scores points.
		InvokeRepeating ("Shoot", _instSpeed, _instSpeed);
	}
}
