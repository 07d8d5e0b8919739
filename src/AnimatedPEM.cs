/*
 * Repeats a pulse every 5 seconds: shows the sprite, grows it to scale 15 over 1.2 s, holds 0.3 s,
 * snaps it back to 0.1 and waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatedPEM : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ShieldAnimation();
    }

    void ShieldAnimation()
    {
       StartCoroutine(Anim());
    }
    
    IEnumerator Anim()
    {
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = true;
	
        yield return new WaitForSeconds(0.5f);

        LeanTween.scale(gameObject, new Vector2(15f, 15f), 1.2f);
        
        yield return new WaitForSeconds(1.5f);

        // A 0.001 s tween acts as an instant reset before the 3 s pause.
        LeanTween.scale(gameObject, new Vector2(0.1f, 0.1f), 0.001f);
	
        yield return new WaitForSeconds(3f);

        ShieldAnimation();
    }
}
