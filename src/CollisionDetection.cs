/*
 * Returns this object to UbhObjectPool when it touches a collider whose name contains Wave,
 * Shield, Dash, BulletCleaner or Ship. The test is a case-sensitive substring match.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {

    void OnTriggerEnter2D (Collider2D coll)
    {
        if (coll.name.Contains("Wave") || coll.name.Contains("Shield") || coll.name.Contains("Dash") || 
            coll.name.Contains("BulletCleaner") || coll.name.Contains("Ship"))
        {
            UbhObjectPool.Instance.ReleaseGameObject(this.gameObject, false);
        }
    }
}
