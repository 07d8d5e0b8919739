/*
 * Fills the attached TextMesh with the pause-menu return hint in the language saved under
 * language_prefs, once when the component starts.
 */
using UnityEngine;

public class ChangePauseMenuText : MonoBehaviour 
{
    TextMesh pauseMenuText;

    string language;
	
	void Start () 
    {
        pauseMenuText = GetComponent<TextMesh>();
        ChangeText();
	}
	
	void ChangeText()
    {
        language = PlayerPrefs.GetString("language_prefs");

        // Font size is left as set in the scene; anything but "brazilian" gives English.
        switch (language)
        {
            case "english":
                pauseMenuText.text = "PRESS ESC TO RETURN";
            break;

            case "brazilian":
                pauseMenuText.text = "ESC  PARA  RETORNAR";
            break;

            default:
                pauseMenuText.text = "PRESS ESC TO RETURN";
            break;
        }
    }
}
