/*
 * Two seconds after Start, spawns the first wave prefab as a child of this object, but only when
 * StageManager reports level 2. At level 1 or any other level nothing is spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossWaveManager : MonoBehaviour
{

   public GameObject[] waves;
   private StageManager stageManager;

    void Start()
    {
        stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
        StartCoroutine(DoSpawnWave());
    }

    IEnumerator DoSpawnWave()
    {
        yield return new WaitForSeconds(2f);
        SpawnWave();
    }

    public void SpawnWave()
    {
        if (stageManager.ReturnLevel() == 1)
        {
           
        }
        else if (stageManager.ReturnLevel() == 2)
        {
          GameObject enemyClone = Instantiate(waves[0], gameObject.transform.position, Quaternion.identity);
          enemyClone.transform.SetParent(gameObject.transform);
        }
    }
}
