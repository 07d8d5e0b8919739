/*
 * Loops a missile pop-up: shows the enemy and missile sprites, bounces the missile's scale up,
 * holds it, shrinks it, hides both sprites, then restarts, about 5.1 seconds per cycle
 * (0.2+0.2+4+0.1+0.1+0.5).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class AnimatedMissiles : MonoBehaviour
{
    public GameObject enemy;
    
    // Start is called before the first frame update
    void Start()
    {
        MissileAnimation();
    }

    void MissileAnimation()
    {
       StartCoroutine(Anim());
    }
    
    IEnumerator Anim()
    {
        SpriteRenderer spriteRenderer = enemy.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererMissile = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = true;
        spriteRendererMissile.enabled = true;
        
    
        yield return new WaitForSeconds(0.2f);

        LeanTween.scale(gameObject, new Vector2(1.6f, 1.6f), 0.2f);
    
        yield return new WaitForSeconds(0.2f);

        LeanTween.scale(gameObject, new Vector2(1.4f, 1.4f), 0.2f);
    
        yield return new WaitForSeconds(4);
    
        LeanTween.scale(gameObject, new Vector2(0.1f, 0.1f), 0.2f);
        
        yield return new WaitForSeconds(0.1f);
        
        // The enemy sprite is hidden halfway through the 0.2 s shrink, and the missile 0.1 s later
        // as the shrink ends.
        spriteRenderer.enabled = false;
	
        yield return new WaitForSeconds(0.1f);
        
        spriteRendererMissile.enabled = false;
        
        yield return new WaitForSeconds(0.5f);

        // Starts a fresh coroutine, so the cycle repeats indefinitely.
        MissileAnimation();
    }
}
