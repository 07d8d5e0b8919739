/*
 * On Awake, switches off every gun and enables only the one for the StageManager level. Level 1
 * keeps guns[0], level 2 keeps guns[1] and level 3 keeps guns[2]. Without a StageManager the level
 * stays 0 and every gun keeps its authored state.
 */
using UnityEngine;

public class ENEMY_ShipGunControl : MonoBehaviour
{
	public GameObject[] guns;

	private int dangerLevel;
	private float time, speed;
	
	private StageManager stageManager;

	void Awake()
	{
		stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
		if (stageManager != null)
		{
            dangerLevel = stageManager.ReturnLevel();
		}

		if (dangerLevel == 1)
		{
			for (int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			guns[0].SetActive(true);
		}
		else if (dangerLevel == 2)
		{
			for (int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}

			guns[1].SetActive(true);
		}
		else if (dangerLevel == 3)
		{
			for (int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}

            guns[2].SetActive(true);
		}
	}
}
