/*
 * Keeps the score and the best score for the current mode, shows both with the stage label, and
 * plays the stage banner animation. Starting one second after wake-up, AddPoints adds 100 every
 * 0.2 s; in endless mode it adds them only while StageManager allows. AddXPoints adds any amount.
 * Each change writes the score to PlayerPrefs PointsPrefs, and FixedUpdate rebuilds the texts from
 * the fields and StageManager's stage numbers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointsController : MonoBehaviour {

    public TextMesh pointsText;
    public TextMesh bestPointsText;
    public TextMesh currentStageText;
    public GameObject StageText;
    public GameObject background;
    public GameObject bar;
    public GameObject triangle;
    public Font font01;
    public Font font02;

    private int points;
    private int bestPoints;
    private string bestPointsFile;
    private int currentStage;
    private int currentSubStage;
    private int currentDifficultyLevel;
    private int endlessMode;
    private Vector3 pos;
    private Vector3 pointsPosition;

    private MusicController music;
    private StageManager stageManager;

    private void Start()
    {
        music = (MusicController) FindObjectOfType(typeof(MusicController));
        stageManager = (StageManager) FindObjectOfType(typeof(StageManager));
    }
    
    /// <summary>
    /// World position of the score text, set in Awake; before that it is the zero vector.
    /// </summary>
    public Vector3 returnPointPosition()
    {
        return pointsPosition;
    }
    
    /// <summary>
    /// StageManager is not found until Start, but the first AddPoints call comes 1 s after this
    /// Awake, after Start has run.
    /// </summary>
    private void Awake()
    {   
        // Viewport (0.91, 0.18) is near the lower-right corner; the best score sits just below it
        // at y 0.135.
        Vector3 pPos = new Vector3(0.91f, 0.18f, 1);
        pPos = Camera.main.ViewportToWorldPoint(pPos);

        pointsPosition = pPos;

        Vector3 bestPointsPos = new Vector3(0.91f, 0.135f, 1);
        bestPointsPos = Camera.main.ViewportToWorldPoint(bestPointsPos);

        pointsText.transform.position = pPos;
        bestPointsText.transform.position = bestPointsPos;

        points = 0;
        currentDifficultyLevel = ES2.Load<int>("CurrentDifficultyLevel.txt");
        endlessMode = PlayerPrefs.GetInt("EndlessMode");
        // Each mode keeps its own best: BestPoints.txt in the campaign, BestPointsEndlessMode.txt in
        // endless mode.
        bestPointsFile = endlessMode == 1 ? "BestPointsEndlessMode.txt" : "BestPoints.txt";
        bestPoints = ES2.Load<int>(bestPointsFile);

		// Invoked by name. 100 points every 0.2 s is 500 per second while points are granted.
		InvokeRepeating("AddPoints", 1.0f, 0.2f);
    }

    public void AddPoints()
    {  
        if(endlessMode == 1)
        {
            if(stageManager.ReturnAddPointBool())
            {
                points += 100;
            }
        }
        else
        {
            points += 100;
        }

        PlayerPrefs.SetInt("PointsPrefs", points);

        // The mode's best is saved on every tick that beats it, not at game over.
        if(points > bestPoints)
        {
            bestPoints = points;
            ES2.Save<int>(bestPoints, bestPointsFile);
        }
    }

    public void AddXPoints(int xpoints)
    {
        // xpoints is added as given; a negative value lowers the score but never the saved best.
        points += xpoints;

        PlayerPrefs.SetInt("PointsPrefs", points);

        if(points > bestPoints)
        {
            bestPoints = points;
            ES2.Save<int>(bestPoints, bestPointsFile);
        }
    }

    private void FixedUpdate()
    {
        currentStage = stageManager.ReturnLevel();
        currentSubStage = stageManager.ReturnSubLevel();

        // Example: difficulty 2, stage 3, sub-stage 1 gives "STAGE" on one line and "2. 3. 1" on
        // the next; the difficulty was read once in Awake.
        currentStageText.text = "STAGE\n" + currentDifficultyLevel + ". " + currentStage.ToString() + ". " + 
            currentSubStage.ToString();

        // Example: 2300 points and a best of 5000 show as "02300/" and "05000"; the zero is a
        // fixed prefix, not padding to a width.
        pointsText.text = "0" + points.ToString() + "/";
        bestPointsText.text = "0" + bestPoints.ToString();
    }

    /// <summary>
    /// Must be started as a coroutine. It puts currentStageText at the world origin in the large
    /// font on the background and lowers the music to 0.2. After 2 s it moves StageText to viewport
    /// (0.88, 0.83), hides the backdrop, switches to the small font and raises the music to 0.35.
    /// </summary>
    public IEnumerator PointsAnimation()
    {
        TextMesh pText = currentStageText.GetComponent<TextMesh>();
        MeshRenderer mText = currentStageText.GetComponent<MeshRenderer>();

        background.SetActive(true);
        // The MeshRenderer material is swapped with each font change, since a TextMesh draws with
        // its font's material.
        pText.font = font01;
        mText.material = pText.font.material;
        pText.fontSize = 400;
        music.ChangeVolume(0.2f);

         Vector3 stagePos = new Vector3(0.88f, 0.83f, 1);
        stagePos = Camera.main.ViewportToWorldPoint(stagePos);

        currentStageText.transform.position = Vector3.zero;

        triangle.SetActive(true);
        bar.SetActive(true);
        
        // The 0.001 s tween sets the scale almost at once; the later tween targets the same scale,
        // so only the move animates.
        LeanTween.scale(StageText, new Vector3(0.05f, 0.05f, 1), 0.001f);
        yield return new WaitForSeconds(2.0f);
        
        LeanTween.scale(StageText, new Vector3(0.05f, 0.05f, 1), 0.15f);
        LeanTween.move(StageText, stagePos, 0.15f);

        background.SetActive(false);
        triangle.SetActive(false);
        bar.SetActive(false);
        pText.font = font02;
        pText.fontSize = 80;
        mText.material = pText.font.material;
        music.ChangeVolume(0.35f);
    }
}
