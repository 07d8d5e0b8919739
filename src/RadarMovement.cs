/*
 * Turns the object around its z axis at speed degrees per second while a key is held. A or Left
 * Arrow lowers the angle, and D or Right Arrow raises it. Holding both cancels out.
 */
using UnityEngine;

public class RadarMovement : MonoBehaviour {

    public int speed;

    void Start ()
    {
    }

	// Use this for initialization
	void Awake () 
    {
        transform.Rotate(new Vector3(0, 0, 0));
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(-Vector3.forward * speed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.forward * speed * Time.deltaTime);
        }
	}
}
