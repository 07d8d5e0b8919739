/*
 * On Awake, stretches the sprite to span the camera's full width and 1.6 times its orthographic
 * size in height. Because orthographicSize is half the view height, that is 80 percent of the view
 * height.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))] 
public class ResizeTV : MonoBehaviour {
    void Awake()  {
        Resize();
    }
    private void Resize()  { //Resize sprite to fit to camera   
 
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();   
                                       
        if (spriteRenderer == null) return; 
        this.transform.localScale = new Vector3(1,0.9f, 1);
        float spriteWidth = spriteRenderer.sprite.bounds.size.x; //spriteRenderer.sprite.bounds.size.x is bounding width
        float spriteHeight = spriteRenderer.sprite.bounds.size.y;
        float worldScreenHeight = Camera.main.orthographicSize * 1.6f;
        // For example, with size 5 on a 1920x1080 screen, the height is 8 and the width is 8 /
        // 1080 * 1920 ≈ 14.22 world units.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        Vector3 newScaleX = transform.localScale; 
        // Scale is the ratio of the target size to the sprite's own bounds, so a sprite 2 units
        // wide gets an x scale of about 7.11.
        newScaleX.x = worldScreenWidth / spriteWidth; 
        transform.localScale = newScaleX;
        Vector3 newScaleY = transform.localScale;
        newScaleY.y = worldScreenHeight / spriteHeight; 
        transform.localScale = newScaleY;
    }
}
