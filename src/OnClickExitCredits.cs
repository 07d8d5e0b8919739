/*
 * On click, plays the menu choose sound and returns from the credits screen to the main menu
 * through the MenuTransition found in Start.
 */
using UnityEngine;

public class OnClickExitCredits : MonoBehaviour {

    private MenuTransition menuTransition;
    
    private void Start()
    {
        menuTransition = (MenuTransition) FindObjectOfType(typeof(MenuTransition));
    }

    private void OnMouseDown()
    {
        Sounds.PlaySound(SoundsGame.menuChoose);

        menuTransition.ChangeCreditsToMain();
    }
}
