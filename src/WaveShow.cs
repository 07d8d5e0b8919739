/*
 * In Awake, places this object at viewport (0.1, 0.5), one unit from the camera, and triangulo at
 * wave01_positions[9] read as a viewport point, so that array needs ten entries.
 */
using UnityEngine;

public class WaveShow : MonoBehaviour 
{
    public GameObject triangulo;
    public Vector3[] wave01_positions;
    public Vector3[] wave02_positions;
    public Vector3[] wave03_positions;

    void Awake()
    {
        Vector3 vector;

        vector = new Vector3(0.1f, 0.5f, 1);
        vector = Camera.main.ViewportToWorldPoint(vector);
        gameObject.transform.position = vector;

        vector = wave01_positions[9];
        vector = Camera.main.ViewportToWorldPoint(vector);
        triangulo.transform.position = vector;

    }
}
