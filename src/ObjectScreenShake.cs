/*
 * Jolts the object diagonally in its local space after setShake. The offset flips sign each frame
 * and shrinks to 70% every second frame, and a new shake is ignored until the offset is inside
 * ±0.1.
 */
using UnityEngine;

public class ObjectScreenShake : MonoBehaviour {
   
    private float ShakeY;
    private float ShakeYSpeed = 0.7f;
    private bool canShake = true;

    public void setShake(float someY)
    {
        if(canShake)
        {
            ShakeY = someY;
            canShake = false;
        }
    }

    private void Update() 
    {
		Vector2 ShakeDistanceY = new Vector2(ShakeY, ShakeY);
       
		// The vector is built before the decay. Starting from 1, the moves are +1, −1, +0.7, −0.7,
		// +0.49 and so on, and each pair cancels.
		if(ShakeY < 0) 
        {
			ShakeY *= ShakeYSpeed;
		}	

		ShakeY = -ShakeY;
        transform.Translate(ShakeDistanceY, Space.Self);

        if(ShakeY > -0.1f && ShakeY < 0.1f)
        {
            canShake = true;
        }
	}
}
