/*
 * Chooses which enemy guns are active. Awake reads the StageManager level: it leaves only guns[0]
 * on at level 1 and switches every gun off at levels 2 and 3. After that, ActivateGun turns on
 * guns[1] or guns[2] on request.
 */
using UnityEngine;

public class ENEMY_ShipGunControl_new : MonoBehaviour {

    public GameObject[] guns;

	private int level;
	private float time, speed;
    private bool canShoot;

	private StageManager stageManager;

	void Awake()
	{
		stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
		if (stageManager != null)
		{
			level = stageManager.ReturnLevel();
		}

		// Level 0, as when no StageManager is found, skips every branch and keeps the authored
		// states.
		if (level == 1)
		{
			for (int i = 0; i < guns.Length; i++)
			{
				guns[i].SetActive(false);
			}
			guns[0].SetActive(true);
		} else if (level == 2)
        {
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
        } else if (level == 3)
        {
			for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
        }
	}

    public void ActivateGun (int whichGun)
    {
        // Only 2 and 3 are handled; any other value leaves the guns as they are.
        if (whichGun == 2)
        {
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }

            guns[1].SetActive(true);
        } else if (whichGun == 3)
        {
			for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }

            guns[2].SetActive(true);
        }
    }
}
