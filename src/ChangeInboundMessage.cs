/*
 * Sets the attached TextMesh to the commander warning in the saved language once at Start,
 * changing its font size along with the text.
 */
using UnityEngine;

public class ChangeInboundMessage : MonoBehaviour 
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

        // Portuguese drops the size from 70 to 65; unknown or unset values use English.
        switch (language)
        {
            case "english":
                inbound.text = "ALIEN COMMANDER INBOUND.";
                inbound.fontSize = 70;
            break;

            case "brazilian":
                inbound.text = "COMANDANTE ALIEN A CAMINHO";
                inbound.fontSize = 65;
            break;

            default:
                inbound.text = "ALIEN COMMANDER INBOUND.";
                inbound.fontSize = 70;
            break;
        }
    }
}
