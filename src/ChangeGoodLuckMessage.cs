/*
 * Writes the good-luck line into the attached TextMesh at Start, in the language stored under
 * language_prefs; the text is not refreshed afterwards.
 */
using UnityEngine;

public class ChangeGoodLuckMessage : MonoBehaviour 
{
    TextMesh goodLuck;

    string language;

    void Start()
    {
        goodLuck = GetComponent<TextMesh>();
        ChangeText();
    }

    void ChangeText()
    {
        language = PlayerPrefs.GetString("language_prefs");

        // Any value other than "brazilian", unset included, shows English.
        switch (language)
        {
            case "english":
                goodLuck.text = "GOOD LUCK, COMMANDER.";
                break;

            case "brazilian":
                goodLuck.text = "BOA SORTE, COMANDANTE.";
                break;

            default:
                goodLuck.text = "GOOD LUCK, COMMANDER.";
                break;
        }
    }
}
