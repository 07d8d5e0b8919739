// Stand-in for iTween. Only ShakePosition and Stop: a shake moves the object to random offsets
// within the amount around where it stood, each frame for its time in scaled time, then puts it
// back. Run by the engine's frame tick.
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    class Shake
    {
        public GameObject target;
        public Vector3 origin, amount;
        public float time, elapsed;
        public int frame;
    }

    static readonly List<Shake> shakes = new List<Shake>();

    static iTween()
    {
        EngineHost.Resetting += shakes.Clear;
        EngineHost.FrameTick += Tick;
    }

    // A new shake on an object already shaking replaces it and keeps the first resting place.
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Shake s = Find(target);
        if (s == null)
        {
            s = new Shake { target = target, origin = target.transform.position };
            shakes.Add(s);
        }
        s.amount = amount;
        s.time = time;
        s.elapsed = 0f;
        s.frame = Time.frameCount;
    }

    public static void Stop(GameObject target)
    {
        Shake s = Find(target);
        if (s == null) return;
        target.transform.position = s.origin;
        shakes.Remove(s);
    }

    static Shake Find(GameObject target)
    {
        foreach (Shake s in shakes)
            if (s.target == target) return s;
        return null;
    }

    static void Tick()
    {
        foreach (Shake s in shakes.ToArray())
        {
            if (s.target == null) { shakes.Remove(s); continue; }
            if (s.frame == Time.frameCount) continue;
            s.elapsed += Time.deltaTime;
            if (s.elapsed >= s.time)
            {
                s.target.transform.position = s.origin;
                shakes.Remove(s);
                continue;
            }
            s.target.transform.position = s.origin + new Vector3(
                Random.Range(-s.amount.x, s.amount.x),
                Random.Range(-s.amount.y, s.amount.y),
                Random.Range(-s.amount.z, s.amount.z));
        }
    }
}
