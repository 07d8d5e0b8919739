using UnityEngine;

/// <summary>
/// Space fires a nuke blast at the ship while StageManager has nukes left.
/// </summary>
public class PlayerNukeController : MonoBehaviour
{
	// The blast prefab with WaveBehavior; its name must hold "Wave" for enemies to react.
	public GameObject wave;

	private StageManager stageManager;

	void Start()
	{
		stageManager = FindObjectOfType(typeof(StageManager)) as StageManager;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space) && stageManager.ReturnNukes() > 0)
		{
			stageManager.RemoveNukes();
			Instantiate(wave, transform.position, Quaternion.identity);

			// Only levels 1 to 3 record the nuke, as PlayerHit does for a lost life.
			int difficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");

			if (difficultyLevel >= 1 && difficultyLevel <= 3)
			{
				PlayerPrefs.SetInt("HasUsedMissile_DifficultyLevel0" + difficultyLevel, 1);
			}
		}
	}
}
