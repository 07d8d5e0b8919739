/*
 * Shows one of two parallel sets of scene objects at Start, according to the language_prefs value:
 * the Portuguese set for "brazilian", the English set otherwise. Entry i of each array is a pair,
 * and each switch turns one member of every pair on and the other off.
 */
using UnityEngine;

public class ControllerLocalization : MonoBehaviour 
{
    string language;

    public GameObject[] gameObjectsInEnglish;
    public GameObject[] gameObjectsInPortuguese;

	void Start () 
    {
        language = PlayerPrefs.GetString("language_prefs");

        switch (language)
        {
            case "english":
                ChangeSpritesToEnglish();
                break;

            case "brazilian":
                ChangeSpritesToPortuguese();
                break;

            default:
                ChangeSpritesToEnglish();
                break;
        }
	}
    
    public void ChangeSpritesToEnglish()
    {
        // The loop is bounded by the English array, so the Portuguese array must have at least as
        // many entries.
        for (int i = 0; i < gameObjectsInEnglish.Length; i++)
        {
            gameObjectsInPortuguese[i].SetActive(false);
            gameObjectsInEnglish[i].SetActive(true);
        }
    }

    public void ChangeSpritesToRussian()
    {

    }

    public void ChangeSpritesToJapanese()
    {

    }

    public void ChangeSpritesToPortuguese()
    {
        for (int i = 0; i < gameObjectsInEnglish.Length; i++)
        {
            gameObjectsInPortuguese[i].SetActive(true);
            gameObjectsInEnglish[i].SetActive(false);
        }
    }
}
