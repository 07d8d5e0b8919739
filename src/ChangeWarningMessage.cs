/*
 * Puts the warning word on the attached TextMesh at Start in the saved language, reading
 * language_prefs only once.
 */
using UnityEngine;

public class ChangeWarningMessage : MonoBehaviour 
{
    TextMesh warning;

    string language;
	
	void Start () 
    {
        warning = GetComponent<TextMesh>();

        ChangeText();
	}
	
	void ChangeText()
    {
        language = PlayerPrefs.GetString("language_prefs");

        // Unset or unknown languages fall back to English.
        switch (language)
        {
            case "english":
                warning.text = "WARNING!";
            break;

            case "brazilian":
                warning.text = "CUIDADO!";
            break;

            default:
                warning.text = "WARNING!";
            break;
        }
    }
}
