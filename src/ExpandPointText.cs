/*
 * Pops a point label on enable. After 0.1 s it grows to 3.5 times its scale, 0.3 s later it flies
 * to the point position read from a PointsController, and 0.2 s after that it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ExpandPointText : MonoBehaviour { 

    private Vector3 position;
    private PointsController pointsController;

    void OnEnable ()
    {
        pointsController = FindObjectOfType(typeof(PointsController)) as PointsController;
        if (pointsController != null)
        {
            // Without a PointsController, position keeps its zero default and the label flies to
            // the world origin.
            position = pointsController.returnPointPosition();
        }
        StartCoroutine(ExpandAndNormalize());
    }

    private IEnumerator ExpandAndNormalize()
    {

        yield return new WaitForSeconds (0.1f);
        LeanTween.scale(this.gameObject, this.gameObject.transform.localScale * 3.5f, 0.1f);

        yield return new WaitForSeconds (0.3f);
        LeanTween.move(this.gameObject, position, 0.2f);

        yield return new WaitForSeconds (0.2f);
        Destroy(this.gameObject);
    }
}
