/*
 * Gives an endless-mode enemy hit points that grow with the run's kill count. Player bullets lower
 * its life, and a wave hit kills it at once. ExplosionDeath plays the shrink, sound and shake,
 * then awards points to the gun control and PointsController. It updates StageManager's enemy and
 * kill counters before destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndlessModeEnemyHit : MonoBehaviour
{

    private int life, bulletHit, totalEnemiesKilled;
    private bool isReady;
    private ScreenShake screenshake;
    private PointsController pointsController;
    private StageManager stageManager;
    private PLAYER_ShipGunControl psgc;

    void Start()
    {
        screenshake = FindObjectOfType(typeof(ScreenShake)) as ScreenShake;
        pointsController = FindObjectOfType(typeof(PointsController)) as PointsController;
        stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
        psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;

        totalEnemiesKilled = stageManager.ReturnTotalEnemiesKilledInEndlessMode();

        if (totalEnemiesKilled == 0)
        {
            // A kill count of 0 is raised to 1, so the first enemies get 42 life; after 10 kills a
            // new enemy gets 40 + 20 = 60.
            totalEnemiesKilled = 1;
        }

        life = 40 + (totalEnemiesKilled * 2);

        SetBulletHit();
    }

    public void SetBulletHit()
    {
        // Gun set 1 deals 10 per bullet; gun set 3 deals 8.
        bulletHit = 10 - (PlayerPrefs.GetInt("CurrentGunSet") - 1);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name.Contains("bulletsPlayer"))
        {
            // Life is checked before this bullet's damage is taken, so death starts on the first
            // bullet that arrives once life is at or below zero.
            if (life <= 0 && !isReady)
            {

                isReady = true;
                StartCoroutine(ExplosionDeath());
            }

            iTween.ShakePosition(gameObject, new Vector2(0.1f, 0.1f), 0.05f);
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
        // Starts the death sequence directly, without checking or setting isReady.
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

        // If the lookup in Start found nothing, it is tried again before points are awarded.
        if (psgc == null)
        {
            psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;
        }
        if (psgc != null)
        {
            psgc.AddPoints(5);
        }

        pointsController.AddXPoints(200);
        stageManager.RemoveEnemyCountEndlessMode();
        stageManager.AddTotalEnemiesKilledInEndlessMode();
        Destroy(gameObject);

        isReady = false;
    }
}
