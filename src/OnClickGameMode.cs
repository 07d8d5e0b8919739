using UnityEngine;

/// <summary>
/// Campaign or endless button of the game-mode panel.
/// </summary>
public class OnClickGameMode : MonoBehaviour {

    // 0 campaign, 1 endless.
    public int endlessMode;

    private MenuTransition menuTransition;

    private void Start()
    {
        menuTransition = (MenuTransition) FindObjectOfType(typeof(MenuTransition));
    }

    /// <summary>
    /// Saves the mode that StageManager reads, then opens the ship choice.
    /// </summary>
    private void OnMouseDown()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);

        PlayerPrefs.SetInt("EndlessMode", endlessMode);
        menuTransition.ChangeGameModeToPlayerChoose();
    }
}
