// Stand-in for the engine: the drawn and heard components, UI images and pointer events. Nothing is
// drawn and no sound is played: each component keeps its state so that a caller can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }

    public class Font : Object
    {
        public Material material;
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Font font;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    /// <summary>Keeps what would be heard: the clip playing, its volume, and every one-shot played. It plays when its
    /// object wakes unless playOnAwake is false.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        [UnityEngine.SerializeField] float level = 1;
        [System.NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>Kept within 0 and 1.</summary>
        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }

        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D { }

    public static class RectTransformUtility
    {
        /// <summary>A screen point into the rect's space, measured from its pivot.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 at = cam != null ? cam.WorldToScreenPoint(rect.position) : rect.position;
            localPoint = screenPoint - (Vector2)at;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
