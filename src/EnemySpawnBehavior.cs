/*
 * On spawn, scales the object within 0.02 seconds to a size chosen by the saved difficulty, then
 * fades its alpha to 1 over one second. Levels 1 and 3 use 0.25 and level 2 uses 0.225; any other
 * level keeps the current scale.
 */
using UnityEngine;

public class EnemySpawnBehavior : MonoBehaviour {

    public Vector3 size;
    private int difficultyLevel;

    void Awake()
    {
        difficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");

        if (difficultyLevel == 1)
        {
            LeanTween.scale(this.gameObject, new Vector3(0.25f, 0.25f, 1f), 0.02f);
        }
        else if (difficultyLevel == 2)
        {
            LeanTween.scale(this.gameObject, new Vector3(0.225f, 0.225f, 1f), 0.02f);
        }
        else if (difficultyLevel == 3)
        {
            LeanTween.scale(this.gameObject, new Vector3(0.25f, 0.25f, 1f), 0.02f);
        }

        LeanTween.alpha(this.gameObject, 1f, 1f);
    }
}
