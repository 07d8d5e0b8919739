/*
 * Highlights one menu option by scale. Start enlarges Options[0] to 0.92. Resize(i), for i from 1
 * to 4, enlarges Options[i - 1] to 0.92 and shrinks every other entry to 0.8, each tween taking
 * 0.2 s after a 0.3 s delay.
 */
using UnityEngine;

public class MainMenu_Selected : MonoBehaviour
{

    public GameObject[] Options;

    private bool Play,
                 Settings,
                 Credits,
                 Quit;


    void Start()
    {
        // Only the first option is tweened here; the others keep their scene scale until Resize is
        // called.
        LeanTween.scale(Options[0], new Vector3(0.92f, 0.92f, 1.0f), .2f);
    }
    
    public void Resize(int i)
    {
        // i is one-based: for i = 3, Options[2] grows and the rest shrink. Any value outside 1 to
        // 4 falls through the switch and changes nothing.
        switch(i)
        {
            case 1:
                for(int j = 0; j < Options.Length; j++)
                {
                    if(j == 0)
                        LeanTween.scale(Options[j], new Vector3(0.92f, 0.92f, 1.0f), .2f).setDelay(.3f);
                    else
                        LeanTween.scale(Options[j], new Vector3(0.8f, 0.8f, 1.0f), .2f).setDelay(.3f);
                }
            break;

            case 2:
                for (int j = 0; j < Options.Length; j++)
                {
                    if (j == 1)
                        LeanTween.scale(Options[j], new Vector3(0.92f, 0.92f, 1.0f), .2f).setDelay(.3f);
                    else
                        LeanTween.scale(Options[j], new Vector3(0.8f, 0.8f, 1.0f), .2f).setDelay(.3f);
                }
            break;

            case 3:
                for (int j = 0; j < Options.Length; j++)
                {
                    if (j == 2)
                        LeanTween.scale(Options[j], new Vector3(0.92f, 0.92f, 1.0f), .2f).setDelay(.3f);
                    else
                        LeanTween.scale(Options[j], new Vector3(0.8f, 0.8f, 1.0f), .2f).setDelay(.3f);
                }
            break;
            case 4:
                for (int j = 0; j < Options.Length; j++)
                {
                    if (j == 3)
                        LeanTween.scale(Options[j], new Vector3(0.92f, 0.92f, 1.0f), .2f).setDelay(.3f);
                    else
                        LeanTween.scale(Options[j], new Vector3(0.8f, 0.8f, 1.0f), .2f).setDelay(.3f);
                }
            break;
        }
    }
}
