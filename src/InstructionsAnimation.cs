/*
 * Start runs both stage methods back to back, so stage02 ends active and stage01 inactive in the
 * same frame.
 */
using UnityEngine;

public class InstructionsAnimation : MonoBehaviour
{
    public GameObject stage01;
    public GameObject stage02;
    
    void Start()
    {
        Stage01Animation();
        Stage02Animation();
    }
    
    void Stage01Animation()
    {
        stage01.SetActive(true);
        stage02.SetActive(false);
    }
    
    void Stage02Animation()
    {
        stage01.SetActive(false);
        stage02.SetActive(true);
    }
}
