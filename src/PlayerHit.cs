/*
 * Handles the player being struck by enemy bullets. When a trigger collider whose name contains
 * "bulletsEnemy" enters and the player is neither already hit nor dashing, it resets the guns if
 * lives remain, costs a life, sets death flags in PlayerPrefs, and records a lost life for the
 * current difficulty. It then asks the StageManager to destroy and respawn the ship and shakes the
 * screen. Other scripts switch off hits through the dash flag and the collider toggles. Scene
 * references are found in Start, and the collider is taken in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHit : MonoBehaviour
{
    public Transform real_parent;
    public GameObject explosion;
    private BoxCollider2D boxCollider;
    private ScreenShake screenShake;
    private LifeController lifeController;
    private StageManager stageManager;
    private PLAYER_ShipGunControl psgc;
    /// <summary>
    /// Set true on the first hit and never cleared here, so each instance handles only one hit.
    /// </summary>
    private bool isDone = false;
    private bool isDashing = false;
    private GameObject[] enemies;

    void Start()
    {
        screenShake = FindObjectOfType(typeof(ScreenShake)) as ScreenShake;
        lifeController = FindObjectOfType(typeof(LifeController)) as LifeController;
        stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
        psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;
    }

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.name.Contains("bulletsEnemy"))
        {
            if(!isDone && !isDashing)
            {
                isDone = true;
                // Gun reset and the explosion sound are skipped when the count is already zero,
                // but LoseLife and the respawn still run.
                if(lifeController.lifeCount != 0)
                {
                    if(psgc == null)
                    {
                        psgc = FindObjectOfType(typeof(PLAYER_ShipGunControl)) as PLAYER_ShipGunControl;
                    }

                    if(psgc != null)
                    {
                        psgc.ResetGuns();
                    }
                    Sounds.PlaySound(SoundsGame.playerExplosion);
                }

                lifeController.LoseLife();
                PlayerPrefs.SetInt("PlayerHitExplosion", 1);
                PlayerPrefs.SetInt("PlayerIsDead", 1);

                // Reads the difficulty saved through ES2; values other than 1, 2 or 3 set no flag.
                int difficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");

                if(difficultyLevel == 1)
                {
                    PlayerPrefs.SetInt("HasLostLife_DifficultyLevel01", 1);
                }
                else if(difficultyLevel == 2)
                {
                    PlayerPrefs.SetInt("HasLostLife_DifficultyLevel02", 1);
                }
                else if(difficultyLevel == 3)
                {
                    PlayerPrefs.SetInt("HasLostLife_DifficultyLevel03", 1);
                }
                
                stageManager.DestroyShip();
                stageManager.WaitAndRespawn();
                screenShake.setShake(0.2f);
            }
        }
    }

    public void DeactiveBoxCollider()
    {
        boxCollider.enabled = false;
    }

    public void ChangeIsDashing()
    {
        Debug.Log("ChangeIsDashing");
        isDashing = true;
    }

    public void NormalizeIsDashing()
    {
        Debug.Log("NormalizeIsDashing");
        isDashing = false;
    }

    public void ActiveBoxCollider()
    {
        boxCollider.enabled = true;
    }
}
