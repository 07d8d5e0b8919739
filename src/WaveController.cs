/*
 * Builds one hidden clone per enemy prefab in Awake at random, spaced-out viewport positions, then
 * reveals them one at a time once ActiveEnemies is called. Each spawn waits for the player to be
 * alive and for the StageManager's enemy count to be under maxEnemies, moving the clone away from
 * the player's x first. RemoveFromList counts deaths and, when every prefab's clone is counted,
 * advances the sub-level and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveController : MonoBehaviour 
{
    public List<GameObject> enemyCloneList = new List<GameObject>();
    private float rand_x, rand_y;
    private float rand_rotation;

    public GameObject[] enemies; // enemies references which gonna be spawned
    
    public GameObject playerReference;

    private Vector3[] enemiesPosition; // enemies positions, so we can not spawn one under 
                                       // or over another one
    
    private StageManager stageManager;

    /// <summary>
    /// Zero until SetMaxEnemies is called; SpawnEnemy only reveals a clone while CheckEnemies
    /// returns less than this.
    /// </summary>
    private int maxEnemies = 0;

    private int deadEnemies = 0;

    void Awake()
    {
        stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;

        enemiesPosition = new Vector3[enemies.Length];

        Vector3 vector;

        for (int i = 0; i < enemies.Length; i++)
        {
            // Positions span the middle of the view (x 0.3 to 0.7, y 0.2 to 0.8) at depth 60, with
            // every clone rotated 45 degrees about z.
            rand_x = UnityEngine.Random.Range(0.3f, 0.7f);
            rand_y = UnityEngine.Random.Range(0.2f, 0.8f);
            rand_rotation = 45;

            vector = new Vector3(rand_x, rand_y, 60);

            vector = Camera.main.ViewportToWorldPoint(vector);

            if (i > 0)
            {
                // Rerolls while within 0.5 on both axes of any stored slot, and checks every slot
                // again after a reroll. Unfilled slots are still at the origin, and absolute values
                // make mirrored points count as close.
                for (int j = 0; j < enemiesPosition.Length; j++)
                {
                    while (Mathf.Abs(Mathf.Abs(vector.x) - Mathf.Abs(enemiesPosition[j].x)) < 0.5f &&
                        Mathf.Abs(Mathf.Abs(vector.y) - Mathf.Abs(enemiesPosition[j].y)) < 0.5f)
                    {
                        rand_x = UnityEngine.Random.Range(0.3f, 0.7f);
                        rand_y = UnityEngine.Random.Range(0.2f, 0.8f);
                        rand_rotation = 45;

                        vector = new Vector3(rand_x, rand_y, 60);

                        vector = Camera.main.ViewportToWorldPoint(vector);
                        j = 0;
                    }
                }
            }

            enemiesPosition[i] = vector;

            GameObject enemyClone = Instantiate(enemies[i], vector, Quaternion.Euler(new Vector3(0, 0, rand_rotation)));
            enemyClone.transform.SetParent(gameObject.transform);
            enemyClone.SetActive(false);

            enemyCloneList.Add(enemyClone);
        }
    }

    public void ActiveEnemies(float time)
    {
        StartCoroutine(Next(time));
    }

    public int ReturnLenght()
    {
        return enemies.Length;
    }

    public void SetMaxEnemies(int max)
    {
        maxEnemies = max;
    }

    public void RemoveFromList()
    {
        deadEnemies = deadEnemies + 1;

        // Uses ==, so calls beyond the prefab count do nothing more; the sub-level advances once
        // per wave.
        if (deadEnemies == ReturnLenght())
        {
            stageManager.ChangeSubLevel();

            Destroy(gameObject);
        }
    }

    IEnumerator Next(float time)
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            // Each index waits for PlayerIsDead to read 0 and then for the given delay, so with
            // delay 2 and three prefabs the spawns come at least 2, 4 and 6 seconds in.
            yield return new WaitUntil(() => PlayerPrefs.GetInt("PlayerIsDead") == 0);
            yield return new WaitForSeconds(time);

            SpawnEnemy(i);
        }
    }

    void SpawnEnemy(int i)
    {
        // Next does not wait for a retried spawn, so several WaitAndRetry or FindPlayer coroutines
        // can be pending at once and clones may appear out of index order.
        if (stageManager.CheckEnemies() < maxEnemies)
        {
            // Looked up again on each attempt; a missing player delays this index by 0.25 s.
            playerReference = GameObject.FindGameObjectWithTag("PlayerParent");

            if (playerReference == null)
            {
                StartCoroutine(FindPlayer(i));
                return;
            }

            // Rerolls while the clone's x is within 1.5 of the player's. For example, a player at
            // x 2 and a clone at x 1 gives 1, so the clone moves.
            while (Mathf.Abs(playerReference.transform.position.x - enemyCloneList[i].transform.position.x) < 1.5f)
            {
                Vector3 vector;

                rand_x = UnityEngine.Random.Range(0.3f, 0.7f);
                rand_y = UnityEngine.Random.Range(0.2f, 0.8f);
                rand_rotation = 45;

                vector = new Vector3(rand_x, rand_y, 60);

                vector = Camera.main.ViewportToWorldPoint(vector);
                enemyCloneList[i].transform.position = vector;
            }

            Sounds.PlaySound(SoundsGame.sonar);
            enemyCloneList[i].SetActive(true);
        }

        else
            StartCoroutine(WaitAndRetry(i));

    }

    IEnumerator FindPlayer(int i)
    {
        yield return new WaitForSeconds(0.25f);

        playerReference = GameObject.FindGameObjectWithTag("PlayerParent");
        SpawnEnemy(i);
    }

    IEnumerator WaitAndRetry(int i)
    {
        // Checked again each second until the count drops under maxEnemies.
        yield return new WaitForSeconds(1);
        SpawnEnemy(i);
    }

}
