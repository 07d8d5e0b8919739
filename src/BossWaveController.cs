/*
 * Spawns each prefab in enemies, one every 1.5 seconds, at the matching entry of enemyPositions.
 * Each spawn is parented under this object and added to enemyCloneList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossWaveController : MonoBehaviour
{

	public GameObject[] enemies;

	public Vector2[] enemyPositions;

	private float rand_x, rand_y, rand_rotation;
	public List<GameObject> enemyCloneList = new List<GameObject>();

	void Awake()
	{
		StartCoroutine(SpawnAndWait());
	}

	IEnumerator SpawnAndWait()
	{

		for (int i = 0; i < enemies.Length; i++)
		{
			rand_rotation = 45;

			// Viewport x and y run from 0 to 1 across the screen; z 60 puts the enemy 60 units in
			// front of the main camera.
			Vector3 pos = new Vector3(enemyPositions[i].x, enemyPositions[i].y, 60f);
			pos = Camera.main.ViewportToWorldPoint(pos);

			GameObject enemy = Instantiate(enemies[i], pos, Quaternion.Euler(new Vector3(0, 0, rand_rotation)));
			enemy.transform.SetParent(gameObject.transform);
			enemy.SetActive(true);

			enemyCloneList.Add(enemy);
			yield return new WaitForSeconds(1.5f);
		}
	}
}
