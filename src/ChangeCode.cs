/*
 * At start, writes a label into stageCode based on the saved difficulty level. Levels 1, 2 and 3
 * all get the same text, and any other level leaves the text unchanged.
 */
using UnityEngine;

public class ChangeCode : MonoBehaviour {

    public TextMesh stageCode;
    private int difficultyLevel;

	// Use this for initialization
	void Start () 
    {
        difficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");
        if (difficultyLevel == 1)
        {
            stageCode.text = "LEADERBOARD";
        }
        else if (difficultyLevel == 2)
        {
            stageCode.text = "LEADERBOARD";
        }
        else if (difficultyLevel == 3)
        {
            stageCode.text = "LEADERBOARD";
        }
	}
}
