/*
 * Shows the nuke count as "x" plus the number in a text mesh beside an icon, both placed near the
 * lower-left corner of the main camera's view. The count is read from the scene's StageManager
 * once at wake-up and again on every frame.
 */
using UnityEngine;

public class NukeController : MonoBehaviour
{
   
    public TextMesh nukeText;
    public GameObject nukeIcon;
    private int nukeCount;
    private StageManager stageManager;
    
    private void Awake()
    {
        stageManager = (StageManager)FindObjectOfType(typeof(StageManager));
        nukeCount = stageManager.ReturnNukes();

        // Viewport coordinates run from 0 to 1 across the screen, and z = 1 sets the point one
        // unit in front of the camera, so the placement keeps up with any screen size.
        Vector3 textPos = new Vector3(0.12f, 0.13f, 1);
        textPos = Camera.main.ViewportToWorldPoint(textPos);

        Vector3 iconPos = new Vector3(0.1f, 0.15f, 1);
        iconPos = Camera.main.ViewportToWorldPoint(iconPos);

        nukeText.transform.position = textPos;
        nukeIcon.transform.position = iconPos;
    }

    private void Update()
    {
        nukeCount = stageManager.ReturnNukes();

        nukeText.text = "x" + nukeCount.ToString();
    }

    public void RemoveNuke()
    {
        nukeCount--;
    }
}
