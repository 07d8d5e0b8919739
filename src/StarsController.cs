/*
 * Scatters starAmount copies of the star prefab at random viewport points at Start, one world unit
 * in front of the main camera, under _starHandler.
 */
using UnityEngine;

public class StarsController : MonoBehaviour 
{
    public GameObject star;
    public GameObject small_star;
    public Transform _starHandler;
	public int starAmount;
	
    void Start () 
    {
        for (int i = 0; i < starAmount; i++)
        {
            Vector3 vector;
            vector = new Vector3(Random.value, Random.value, 1);
            vector = Camera.main.ViewportToWorldPoint(vector);
            GameObject starCreated = Instantiate(star, vector, Quaternion.identity);
            starCreated.transform.SetParent(_starHandler);
        }
}
}
