/*
 * Sets the attached TextMesh to the begin label in the saved language, once at Start.
 */
using UnityEngine;

public class ChangeBeginMessage : MonoBehaviour 
{
    TextMesh begin;

    string language;
	
	void Start () 
    {
        begin = GetComponent<TextMesh>();
        ChangeText();
	}
	
	void ChangeText()
    {
        language = PlayerPrefs.GetString("language_prefs");

        // Only "brazilian" picks Portuguese, at font size 160 instead of 180; any other or unset
        // value falls back to English.
        switch (language)
        {
            case "english":
                begin.text = "BEGIN MISSION";
                begin.fontSize = 180;
            break;

            case "brazilian":
                begin.text = "INICIAR COMBATE";
                begin.fontSize = 160;
            break;

            default:
                begin.text = "BEGIN MISSION";
                begin.fontSize = 180;
            break;
        }
    }
}
