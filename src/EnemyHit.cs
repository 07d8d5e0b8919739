/*
 * Gives a wave enemy hit points from the saved stage and difficulty. Player bullets lower its
 * life, and a Dash or Wave hit kills it at once. The isReady flag keeps triggers from starting
 * ExplosionDeath twice. That coroutine animates the death, awards points and tells WaveController
 * to drop one enemy from its list before destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHit : MonoBehaviour {

	private int life, bulletHit, stage, substage, currentDifficultyLevel;
	private bool isReady;
	private ScreenShake screenshake;
	private PointsController pointsController;
	private WaveController waveController;
	private PLAYER_ShipGunControl psgc;

	void Start()
	{
		screenshake = FindObjectOfType(typeof(ScreenShake)) as ScreenShake;
		pointsController = FindObjectOfType(typeof(PointsController)) as PointsController;
		waveController = FindObjectOfType(typeof(WaveController)) as WaveController;
        psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;

      
		stage = PlayerPrefs.GetInt("CurrentStage");
		substage = PlayerPrefs.GetInt("CurrentSubStage");

        currentDifficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");
        // A missing or zero saved difficulty is treated as 1.
        if (currentDifficultyLevel <= 0)
        {
            currentDifficultyLevel = 1;
        }

        // Example: difficulty 2 at stage 3 gives 40 + 30 + 30 = 100; difficulty 3 at stage 1 gives
        // 100, raised to 125 below.
        life = (currentDifficultyLevel * 20) + (stage * 10) + 30;

        if (currentDifficultyLevel == 3)
        {
            life = (int) Mathf.Round(life * 1.25f);
        }

		// Gun set 1 deals 10 per bullet, gun set 2 deals 8 and gun set 3 deals 6.
		bulletHit = 11 - (PlayerPrefs.GetInt("CurrentGunSet") * 2 - 1);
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

		    // Hard difficulty uses a smaller, shorter shake.
		    if(currentDifficultyLevel != 3)
            {
                iTween.ShakePosition(gameObject, new Vector2(0.1f, 0.1f), 0.1f);
            }
            else
            {
                iTween.ShakePosition(gameObject, new Vector2(0.05f, 0.05f), 0.05f);
            }


            life -= bulletHit;
        }
        
        // Dash and Wave hits kill at once, unless a death is already running.
        if (coll.name.Contains("Dash") && !isReady)
        {
            isReady = true;
            StartCoroutine(ExplosionDeath());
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

        if (psgc == null)
        {
            psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;
        }
        if (psgc != null)
        {
            psgc.AddPoints(5);
        }

		pointsController.AddXPoints(100);

        // WaveController is looked up again if Start found none, and the list update is skipped if
        // there is still none.
        if (waveController == null)
        {
			waveController = FindObjectOfType(typeof(WaveController)) as WaveController;
        }
        
		if (waveController != null)
		{
			waveController.RemoveFromList();
		}

		Destroy(gameObject);

        // Destroy is deferred to the end of the frame, so this line still runs.
        isReady = false;
	}
}
