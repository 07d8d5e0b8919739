/*
 * Loads the difficulty level from CurrentDifficultyLevel.txt into a static field in Start, so
 * other code can read it without a reference.
 */
using UnityEngine;

public class ReturnCurrentStage : MonoBehaviour {

    public static int currentStage;

    void Start () {
        currentStage = ES2.Load<int>("CurrentDifficultyLevel.txt");	
    }
}
