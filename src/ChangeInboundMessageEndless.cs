/*
 * Localises the new-enemies label on the attached TextMesh once at Start, picking both text and
 * font size from the language_prefs value.
 */
using UnityEngine;

public class ChangeInboundMessageEndless : MonoBehaviour 
{
    TextMesh inbound;

    string language;

	void Start () 
    {
        inbound = GetComponent<TextMesh>();
        ChangeText();
	}
	
	void ChangeText()
    {
        language = PlayerPrefs.GetString("language_prefs");

        // The Portuguese line is longer, so it uses size 68 against 76; unrecognised or unset
        // values show English.
        switch (language)
        {
            case "english":
                inbound.text = "NEW ENEMIES INBOUND";
                inbound.fontSize = 76;
            break;

            case "brazilian":
                inbound.text = "NOVOS INIMIGOS SE APROXIMAM";
                inbound.fontSize = 68;
            break;

            default:
                inbound.text = "NEW ENEMIES INBOUND";
                inbound.fontSize = 76;
            break;
        }
    }
}
