// Stand-in for LeanTween (tweening). Tweens a GameObject's scale, position, Z rotation or colour
// alpha toward a target in scaled time, run by the engine's frame tick. Only the calls the game
// makes: no callbacks, loops, cancelling or other eases.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeOutBack, easeSpring }

public class LTDescr
{
    internal GameObject target;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal LeanTweenType ease;
    internal float time, delay, elapsed;
    internal int frame;
    internal bool paused;

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    // Eased progress; exactly 1 once the time is over.
    internal float Eased(float t)
    {
        if (t >= 1f) return 1f;
        float u = 1f - t;
        if (ease == LeanTweenType.easeOutBack) return 1f - u * u * (2.7f * u - 1.7f);
        if (ease == LeanTweenType.easeSpring) return 1f - u * u * u * (float)Math.Cos(2.5 * Math.PI * t);
        return t;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineHost.FrameTick += Tick;
        EngineHost.Resetting += tweens.Clear;
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        return Whole(go, to, time, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static LTDescr scaleY(GameObject go, float to, float time)
    {
        return Part(go, to, time, t => t.localScale, (t, v) => t.localScale = v, (v, x) => { v.y = x; return v; }, v => v.y);
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        return Whole(go, to, time, t => t.position, (t, v) => t.position = v);
    }

    // A 2D target keeps the object's z.
    public static LTDescr move(GameObject go, Vector2 to, float time)
    {
        return move(go, new Vector3(to.x, to.y, go.transform.position.z), time);
    }

    public static LTDescr moveLocalX(GameObject go, float to, float time)
    {
        return Part(go, to, time, t => t.localPosition, (t, v) => t.localPosition = v, (v, x) => { v.x = x; return v; }, v => v.x);
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        return Part(go, to, time, t => t.localPosition, (t, v) => t.localPosition = v, (v, x) => { v.y = x; return v; }, v => v.y);
    }

    public static LTDescr rotateZ(GameObject go, float to, float time)
    {
        return Part(go, to, time, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v, (v, x) => { v.z = x; return v; }, v => v.z);
    }

    // Tweens a whole vector of the transform.
    static LTDescr Whole(GameObject go, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        return Add(go, time, () =>
        {
            Transform t = go.transform;
            Vector3 a = get(t);
            return k => set(t, new Vector3(L(a.x, to.x, k), L(a.y, to.y, k), L(a.z, to.z, k)));
        });
    }

    // Tweens one component of a vector of the transform, leaving the others as they are.
    static LTDescr Part(GameObject go, float to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set,
        Func<Vector3, float, Vector3> with, Func<Vector3, float> of)
    {
        return Add(go, time, () =>
        {
            Transform t = go.transform;
            float a = of(get(t));
            return k => set(t, with(get(t), L(a, to, k)));
        });
    }

    // Fades the sprites, texts and images of the object and its children.
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        return Add(go, time, () =>
        {
            Action<float> s = Fade(go.GetComponentsInChildren<SpriteRenderer>(true), x => x.color, (x, c) => x.color = c, to);
            Action<float> m = Fade(go.GetComponentsInChildren<TextMesh>(true), x => x.color, (x, c) => x.color = c, to);
            Action<float> i = Fade(go.GetComponentsInChildren<Image>(true), x => x.color, (x, c) => x.color = c, to);
            return k => { s(k); m(k); i(k); };
        });
    }

    public static void pause(GameObject go)
    {
        foreach (LTDescr d in tweens)
            if (d.target == go) d.paused = true;
    }

    public static void pauseAll()
    {
        foreach (LTDescr d in tweens) d.paused = true;
    }

    public static void resumeAll()
    {
        foreach (LTDescr d in tweens) d.paused = false;
    }

    static Action<float> Fade<T>(T[] items, Func<T, Color> get, Action<T, Color> set, float to) where T : Component
    {
        float[] from = new float[items.Length];
        for (int n = 0; n < items.Length; n++) from[n] = get(items[n]).a;
        return k =>
        {
            for (int n = 0; n < items.Length; n++)
            {
                if (items[n] == null) continue;
                Color c = get(items[n]);
                c.a = L(from[n], to, k);
                set(items[n], c);
            }
        };
    }

    static float L(float a, float b, float k)
    {
        return k == 1f ? b : a + (b - a) * k;
    }

    static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
    {
        LTDescr d = new LTDescr { target = go, time = time, begin = begin, frame = Time.frameCount };
        tweens.Add(d);
        return d;
    }

    // From the next frame on a tween counts down its delay; in the first tick after, it takes its
    // start value and changes the object, each tick until its time is over.
    static void Tick()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null) { tweens.Remove(d); continue; }
            if (d.paused || d.frame == Time.frameCount) continue;
            if (d.delay > 0f) { d.delay -= dt; continue; }
            if (d.apply == null) d.apply = d.begin();
            d.elapsed += dt;
            float t = d.time > 0f ? d.elapsed / d.time : 1f;
            d.apply(d.Eased(t));
            if (t >= 1f) tweens.Remove(d);
        }
    }
}
