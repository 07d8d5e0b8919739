/*
 * Gives a shield enemy hit points from the saved stage and sub-stage plus its inspector addLife.
 * Player bullets do damage set by the chosen ship and gun set. ExplosionDeath destroys the enemy
 * once life runs out or a wave hits it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyShield : MonoBehaviour {

    public int addLife;
	private int life, bulletHit;
	private bool isReady;
	private ScreenShake screenshake;
	private PointsController pointsController;

	void Start()
	{
		screenshake = FindObjectOfType(typeof(ScreenShake)) as ScreenShake;
		pointsController = FindObjectOfType(typeof(PointsController)) as PointsController;
	}

	void Awake()
	{
        // Awake runs before Start, so life is set before any trigger. Example: stage 2, sub-stage
        // 3 and addLife 5 give 20 + 5 + 30 = 55.
        life =  PlayerPrefs.GetInt("CurrentStage") * 10 + addLife + PlayerPrefs.GetInt("CurrentSubStage") * 10;
		SetBulletHit();
	}

	public void SetBulletHit()
	{
      
		// Ship 2 hits for 7 at gun set 1, and ships 1 and 3 hit for 10; each gun set above 1 takes
		// away 1. Any other ship value leaves damage at 0.
		if (PlayerPrefs.GetInt("ShipChoose") == 1)
		{
			bulletHit = 10 - (PlayerPrefs.GetInt("CurrentGunSet") - 1);
		
		}
		else if (PlayerPrefs.GetInt("ShipChoose") == 2)
		{
			bulletHit = 7 - (PlayerPrefs.GetInt("CurrentGunSet") - 1);
		}
        else if (PlayerPrefs.GetInt("ShipChoose") == 3)
        {
            bulletHit = 10 - (PlayerPrefs.GetInt("CurrentGunSet") - 1);
        }
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.name.Contains("bulletsPlayer"))
		{
			// Life is checked before this bullet's damage is taken, so death starts on the first
			// bullet after life has reached zero or less.
			if (life <= 0 && !isReady)
            {

                isReady = true;
                StartCoroutine(ExplosionDeath());
            }

            iTween.ShakePosition(gameObject, new Vector2(0.1f, 0.1f), 0.1f);

            life -= bulletHit;
        }

        if (coll.name.Contains("Wave") && !isReady)
        {
            isReady = true;
            StartCoroutine(ExplosionDeath());
        }
	}

    public void CallExplosionDeath()
    {
        StartCoroutine(ExplosionDeath());
    }

    IEnumerator ExplosionDeath()
	{
		LeanTween.scale(gameObject, gameObject.transform.localScale * 1.5f, 0.025f);
		yield return new WaitForSeconds(0.03f);
		LeanTween.scale(gameObject, gameObject.transform.localScale * 0.1f, 0.1f);
        yield return new WaitForSeconds(0.1f);

        Sounds.PlaySound(SoundsGame.explosion);

		if (screenshake != null)
		{
			screenshake.setShake(0.15f);
		}
		pointsController.AddXPoints(100);
		Destroy(gameObject);

        isReady = false;
	}
}
