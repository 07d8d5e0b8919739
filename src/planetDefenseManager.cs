/*
 * Spins the object about its z axis at 20 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class planetDefenseManager : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0.0f, 0.0f, Time.deltaTime * 20.0f);
    }
}
