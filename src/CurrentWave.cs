/*
 * Each frame, sets this object's local x to one of nine marks chosen by the saved CurrentStage and
 * CurrentSubStage values. Stage s and substage u, both from 1 to 3, select positions[(s - 1) * 3 +
 * (u - 1)]. For example, stage 2, substage 3 uses positions[5]. Any other combination leaves the
 * object where it is.
 */
using UnityEngine;

public class CurrentWave : MonoBehaviour {

    private GameObject triangle;
    /// <summary>
    /// Must hold at least nine entries for every stage pair to resolve, since index 8 is the
    /// highest used. Only the x of each entry is read.
    /// </summary>
    public Vector3[] positions;

    void Awake()
    {
        triangle = this.gameObject;
    }

	void Update () 
    {
		if (PlayerPrefs.GetInt("CurrentStage") == 1 && PlayerPrefs.GetInt("CurrentSubStage") == 1)
        {
            // The 0.0001 s tween makes the move effectively instant. A new tween is started every
            // frame while the stage values stay the same.
            LeanTween.moveLocalX(triangle, positions[0].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 1 && PlayerPrefs.GetInt("CurrentSubStage") == 2)
        {
            LeanTween.moveLocalX(triangle, positions[1].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 1 && PlayerPrefs.GetInt("CurrentSubStage") == 3)
        {
            LeanTween.moveLocalX(triangle, positions[2].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 2 && PlayerPrefs.GetInt("CurrentSubStage") == 1)
        {
            LeanTween.moveLocalX(triangle, positions[3].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 2 && PlayerPrefs.GetInt("CurrentSubStage") == 2)
        {
            LeanTween.moveLocalX(triangle, positions[4].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 2 && PlayerPrefs.GetInt("CurrentSubStage") == 3)
        {
             LeanTween.moveLocalX(triangle, positions[5].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 3 && PlayerPrefs.GetInt("CurrentSubStage") == 1)
        {
            LeanTween.moveLocalX(triangle, positions[6].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 3 && PlayerPrefs.GetInt("CurrentSubStage") == 2)
        {
            LeanTween.moveLocalX(triangle, positions[7].x, 0.0001f);
        }
        else if (PlayerPrefs.GetInt("CurrentStage") == 3 && PlayerPrefs.GetInt("CurrentSubStage") == 3)
        {
            LeanTween.moveLocalX(triangle, positions[8].x, 0.0001f);
        }
	}
}
