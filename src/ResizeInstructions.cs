/*
 * Stretches the object's sprite to fill the main orthographic camera's view, scaling x and y
 * separately, in both Awake and Start. Objects without a SpriteRenderer are left alone.
 */
using UnityEngine;

public class ResizeInstructions : MonoBehaviour
{
  private void Start() 
  {
    Resize();
  }

  private void Awake() 
  {
    Resize();
  }

  private void Resize() 
  {
    SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

    if(spriteRenderer == null)
    {
      return;
    }

    // Only z = 1 lasts from this scale; x and y are replaced below from the sprite's own bounds.
    transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);   

    float width = spriteRenderer.sprite.bounds.size.x;
    float height = spriteRenderer.sprite.bounds.size.y;

    float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
    // Example: orthographic size 5 on a 1920×1080 screen gives a view 10 high and about 17.78
    // wide, so a 2×1 sprite gets scale 8.89 by 10.
    float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

    Vector3 newScaleX = transform.localScale;
    newScaleX.x = worldScreenWidth / width;
    transform.localScale = newScaleX;

    Vector3 newScaleY = transform.localScale;
    newScaleY.y = worldScreenHeight / height;
    transform.localScale = newScaleY;
  }
}
