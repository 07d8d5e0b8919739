/*
 * Tracks a boss's hit points and runs its death sequence. Start sets life from the saved stage and
 * difficulty, and it refreshes the damage each bullet deals once a second. OnTriggerEnter2D takes
 * damage from player bullets and waves. The first bullet that leaves life at or below zero awards
 * points and notifies StageManager. It then calls DestroyBoss, which picks a shrink-and-destroy
 * coroutine by level that ends with StageManager.ChangeLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHit : MonoBehaviour
{

    private int life, bulletHit, currentDifficultyLevel;
    private StageManager stageManager;
    private PointsController pointsController;
    private ScreenShake screenshake;
    /// <summary>
    /// Set when the death sequence starts, so later bullets cannot award points or start it again.
    /// </summary>
    private bool isDone;

    void Start()
    {
        stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
        pointsController = FindObjectOfType(typeof(PointsController)) as PointsController;
        screenshake = FindObjectOfType(typeof(ScreenShake)) as ScreenShake;

        int stage = PlayerPrefs.GetInt("CurrentStage");

        currentDifficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");
        // Example: stage 2 gives life 600 + 300 = 900, and difficulty 3 adds 150 / 2 = 75 for 975.
        int dif = 150 / stage;
        life = 600 + (150 * stage);
        if (currentDifficultyLevel == 3)
        {
            life += dif;
        }
        SetBulletHit();
        // Reading the gun set again each second lets a gun change made mid-fight alter the damage.
        InvokeRepeating("SetBulletHit", 0f, 1f);
    }

    public void SetBulletHit()
    {
        // Gun set 1 deals 11 - 1 = 10 per bullet; gun set 3 deals 11 - 5 = 6.
        bulletHit = 11 - (PlayerPrefs.GetInt("CurrentGunSet") * 2 - 1);
    }

	private void OnTriggerEnter2D(Collider2D coll)
	{
        if (coll.name.Contains("bulletsPlayer"))
        {
			life -= bulletHit;
            if (life <= 0 && !isDone)
            {
                isDone = true;
                Sounds.PlaySound(SoundsGame.explosion);
                pointsController.AddXPoints(1000);
				stageManager.DestroyShip();
                DestroyBoss();
                if (screenshake != null)
                {
                    screenshake.setShake(0.3f);
                }
            }

            if (currentDifficultyLevel != 3)
            {
                iTween.ShakePosition(gameObject, new Vector2(0.1f, 0.1f), 0.1f);
            }
            else
            {
                iTween.ShakePosition(gameObject, new Vector2(0.05f, 0.05f), 0.05f);
            }

        }

        // Wave hits only lower life; the death check runs on bullet hits, so a wave alone does not
        // start the death sequence.
        if (coll.name.Contains("Wave"))
        {
            life -= 50;
        }
	}

    void DestroyBoss()
    {
        if (stageManager.ReturnLevel() < 3)
        {
            StartCoroutine(NormalBoss());
        }
        else
        {
            StartCoroutine(FinalBoss());
        }
    }

    IEnumerator NormalBoss()
    {
        stageManager.AddNukes();
        LeanTween.scale(gameObject, gameObject.transform.localScale * 1.5f, 0.025f);
        yield return new WaitForSeconds(0.025f);
        // localScale is read after the first tween, so a scale of 1 grows to 1.5 and then shrinks
        // to 0.15.
        LeanTween.scale(gameObject, gameObject.transform.localScale * 0.1f, 0.15f);
        yield return new WaitForSeconds(0.15f);

        SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            sr.enabled = false;
        }

        yield return new WaitForSeconds(0.35f);
        stageManager.ChangeLevel();
        // Destroy takes effect after the current frame, so the DestroyShip call below still runs.
        Destroy(gameObject);
        stageManager.DestroyShip();
    }

    IEnumerator FinalBoss()
    {
        yield return new WaitForEndOfFrame();
        LeanTween.scale(gameObject, gameObject.transform.localScale * 1.5f, 0.025f);
        yield return new WaitForSeconds(0.025f);
        LeanTween.scale(gameObject, gameObject.transform.localScale * 0.1f, 0.1f);
        yield return new WaitForSeconds(0.5f);

        Destroy(gameObject);

        stageManager.DestroyShip();
        stageManager.ChangeLevel();
    }

    IEnumerator FinalDestruction()
    {
        if (stageManager.ReturnLevel() != 3)
        {
            // At timeScale 0.3 each scaled 0.1-second wait lasts about a third of a second of real
            // time.
            Time.timeScale = 0.3f;
            LeanTween.scale(gameObject, gameObject.transform.localScale * 2.0f, 0.03f);
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(gameObject, gameObject.transform.localScale * 0.1f, 0.05f);
            yield return new WaitForSeconds(0.1f);
            Destroy(gameObject);
            Time.timeScale = 1;
            yield return new WaitForSeconds(2.0f);
            stageManager.ChangeLevel();
        }
        else
        {
            Destroy(gameObject);
            stageManager.ChangeLevel();
        }
    }


}
