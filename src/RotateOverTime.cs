/*
 * Spins the object around z at 50 degrees per second.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour {

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 10) * 5f * Time.deltaTime);
    }
}
