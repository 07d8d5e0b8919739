using UnityEngine;

/// <summary>
/// Scales the text to size on enable and to underSize on disable.
/// </summary>
public class ExpandText : MonoBehaviour {

    public GameObject text;
    public Vector3 size;
    public Vector3 underSize;
    public float time;

    void OnEnable()
    {
        LeanTween.scale(text, size, time);
    }

    void OnDisable ()
    {
        LeanTween.scale(text, underSize, time);
    }
}
