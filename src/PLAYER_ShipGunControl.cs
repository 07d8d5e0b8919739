using UnityEngine;

/// <summary>
/// Gun points raise the gun set (CurrentGunSet, 1 to 3); only the current set's gun is active.
/// guns needs at least three entries.
/// </summary>
public class PLAYER_ShipGunControl : MonoBehaviour
{
	public GameObject[] guns;
	public int pointsToNextSet;

	private VirtualRightJoystick virtualRightJoystick;

	void Start()
	{
		virtualRightJoystick = FindObjectOfType(typeof(VirtualRightJoystick)) as VirtualRightJoystick;
	}

	void Update()
	{
		// With auto-attack off the gun is active only while the right stick is pushed.
		bool firing = PlayerPrefs.GetInt("PlayerPrefs_AutoAttack") == 1 ||
			(virtualRightJoystick != null && virtualRightJoystick.IsPushed());
		int gunSet = PlayerPrefs.GetInt("CurrentGunSet");

		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActive(firing && i == gunSet - 1);
		}
	}

	public void AddPoints(int points)
	{
		int gunSet = PlayerPrefs.GetInt("CurrentGunSet");
		int gunPoints = PlayerPrefs.GetInt("GunSetPoints") + points;

		// Reaching the amount moves to the next set, 3 at most, and counts again from 0.
		if (gunPoints >= pointsToNextSet)
		{
			if (gunSet < 3)
			{
				gunSet++;
			}
			gunPoints = 0;
		}

		PlayerPrefs.SetInt("CurrentGunSet", gunSet);
		PlayerPrefs.SetInt("GunSetPoints", gunPoints);
	}

	public void ResetGuns()
	{
		PlayerPrefs.SetInt("CurrentGunSet", 1);
		PlayerPrefs.SetInt("GunSetPoints", 0);
	}
}
