/*
 * Loops a shield effect: shows the sprite, grows it to scale 4, holds it, blinks it for 1.75 s,
 * snaps it to 0.1 and restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class AnimatedShield : MonoBehaviour
{
    /// <summary>
    /// Not reset between cycles; the seven toggles per cycle (an odd count) flip its phase, so the
    /// blink starts hidden on one cycle and visible on the next.
    /// </summary>
    private bool assist;
    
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
        
    
        yield return new WaitForSeconds(0.2f);

        LeanTween.scale(gameObject, new Vector2(4f, 4f), 0.2f);
    
        yield return new WaitForSeconds(2.5f);
    
        for (int i = 0; i <= 6; i++)
        {
            spriteRenderer.enabled = assist;

            assist = !assist;
	    
            yield return new WaitForSeconds(0.25f);   
        }
    
        LeanTween.scale(gameObject, new Vector2(0.1f, 0.1f), 0.001f);
        
        yield return new WaitForSeconds(0.5f);

        ShieldAnimation();
    }
}
