/*
 * Returns a player bullet to the Ubh object pool once it is more than one world unit past the
 * screen edge. It is also returned when it hits a collider whose name contains bossModel, enemy,
 * shield or boss_stage. The shoot sound plays in Awake, when the bullet object is created.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{   
    public GameObject[] counters;
    
    private void Awake()
    {
        Sounds.PlaySound(SoundsGame.shoot);
    }
    
    private void Update()
    {   
        // Viewport (1, 1) is the top-right corner in world space. The left and bottom bounds
        // mirror it through the origin, so a top-right of (8.9, 5) releases the bullet past x 9.9
        // or −9.9.
        Vector2 camPos = Camera.main.ViewportToWorldPoint(new Vector2(1.0f, 1.0f));

        if (transform.position.x > camPos.x + 1.0f || transform.position.x < -camPos.x - 1.0f)
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(this.gameObject, false);
        }
        else if (transform.position.y > camPos.y + 1.0f || transform.position.y < -camPos.y - 1.0f)
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(this.gameObject, false);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {   
        // Name matching uses Contains, so any collider whose name holds one of these pieces stops
        // the bullet.
        if(coll.name.Contains("bossModel") || coll.name.Contains("enemy") || coll.name.Contains("shield") || 
            coll.name.Contains("boss_stage"))
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(this.gameObject, false);
        }
    }
}
