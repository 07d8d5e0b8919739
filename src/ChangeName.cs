/*
 * Sets the attached TextMesh to a random number from 0 to 9998, because the int overload of
 * Random.Range excludes its upper bound.
 */
using UnityEngine;

public class ChangeName : MonoBehaviour {

    private TextMesh nameText;
    private int randName;

	// Use this for initialization
	void Start () {
        randName = Random.Range(0, 9999);
        nameText = gameObject.GetComponent<TextMesh>();
        if (nameText != null)
        {
            nameText.text = randName.ToString();
        }
    }
}
