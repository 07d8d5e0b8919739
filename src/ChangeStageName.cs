/*
 * On enable, writes textToChange, a space and the saved difficulty followed by ".1.1" into
 * stageText, so level 2 ends in " 2.1.1". Levels 0 and 4 show as 1.
 */
using UnityEngine;

public class ChangeStageName : MonoBehaviour {

    public TextMesh stageText;
    public string textToChange;

	private int stage;

	void OnEnable() 
    {
		stage = ES2.Load<int>("CurrentDifficultyLevel.txt");
		if(stage == 0 || stage == 4){
			stage = 1;
		}

        stageText.text = textToChange + " " + stage.ToString() + ".1.1";
    }
}
