// Stand-in for the engine: the frame loop, coroutines, invokes and scene loading, with the few calls
// a host (a test or the example) needs to play the engine's part: register scene builders, load a
// scene, step frames, make templates (prefabs). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static bool loading;
        internal static readonly List<GameObject> loadedObjects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(string name, int index, Action build)> scenes = new List<(string, int, Action)>();
        static (string name, int index)? pendingLoad;
        internal static Scene activeScene = new Scene("", -1);
        static float fixedClock;

        /// <summary>Raised once a frame right after the scripts' Update, before coroutines resume, in scaled time.</summary>
        public static event Action FrameTick;

        /// <summary>Raised when the host starts over, so that the library stand-ins drop their state.</summary>
        public static event Action Resetting;

        /// <summary>Starts over: no objects, no scenes, time at zero, no keys held; settings are read from dataPath.</summary>
        public static void Reset(string dataPath)
        {
            if (Resetting != null) Resetting();
            foreach (GameObject go in GameObject.all.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            GameObject.all.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingLoad = null;
            activeScene = new Scene("", -1);
            Time.Reset();
            fixedClock = 0;
            Input.Reset();
            Application.Reset(dataPath);
            Social.Active = null;
            SceneManager.pending = null;
        }

        /// <summary>A scene load runs the builder, which makes the scene's objects and sets their fields.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build) { scenes.Add((name, buildIndex, build)); }

        /// <summary>Loads a scene at once, as the engine does for the first scene.</summary>
        public static void LoadScene(string name) { Load(Resolve(name, -1)); }

        /// <summary>An object outside the scene that gets no messages: a prefab for Instantiate.</summary>
        public static GameObject Template(string name)
        {
            GameObject go = new GameObject(name);
            go.template = true;
            loadedObjects.Remove(go);
            return go;
        }

        public static void Step(float seconds = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour m in Scripts(false))
                if (!m.started && m.awake && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) { m.started = true; m.Message("Start"); }

            fixedClock += Time.deltaTime;
            // Neither deltaTime nor the number of fixed steps is capped here, so a Step(1) runs
            // about fifty FixedUpdates at the default 0.02. Unity clamps a frame's time to
            // Time.maximumDeltaTime before it runs the fixed steps.
            while (fixedClock >= Time.fixedDeltaTime)
            {
                fixedClock -= Time.fixedDeltaTime;
                float frame = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour m in Scripts(true)) if (Runs(m)) m.Message("FixedUpdate");
                Time.deltaTime = frame;
            }

            foreach (MonoBehaviour m in Scripts(true)) if (Runs(m)) m.Message("Update");
            if (FrameTick != null) FrameTick();

            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.repeat < 0) invokes.Remove(i); else i.at += Math.Max(i.repeat, 1e-4f);
                i.owner.Message(i.method);
            }

            foreach (Coroutine c in routines.ToList()) if (!c.done && Due(c, false)) Advance(c);
            foreach (MonoBehaviour m in Scripts(true)) if (Runs(m)) m.Message("LateUpdate");

            GUILayout.labels.Clear();
            // Here OnGUI runs once a frame, right after the labels are cleared, so the labels hold
            // only this pass. Unity calls OnGUI several times a frame, once for each GUI event
            // such as layout and repaint.
            foreach (MonoBehaviour m in Scripts(true)) if (Runs(m)) m.Message("OnGUI");

            foreach (Coroutine c in routines.ToList()) if (!c.done && c.wait is WaitForEndOfFrame) Advance(c);
            routines.RemoveAll(c => c.done);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            PlayerPrefs.Flush();
            SceneManager.Activate();
            if (pendingLoad.HasValue)
            {
                var load = pendingLoad.Value;
                pendingLoad = null;
                Load(load);
            }
        }

        /// <summary>Steps frames for a span of game time (scaled time, as the scripts see it).</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            float end = Time.time + seconds;
            while (Time.time < end && Time.timeScale > 0) Step(frame);
        }

        /// <summary>Steps frames until the condition holds or the real-time limit passes; says whether it held.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds, float frame = 1f / 60f)
        {
            for (float t = 0; t < maxSeconds; t += frame)
            {
                if (done()) return true;
                Step(frame);
            }
            return done();
        }

        static bool Runs(MonoBehaviour m) { return !m.destroyed && m.started && m.enabled && m.gameObject.activeInHierarchy && m.gameObject.InScene; }

        static List<MonoBehaviour> Scripts(bool started)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.Live())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && (!started || ((MonoBehaviour)c).started)) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static (string, int) Resolve(string name, int index)
        {
            foreach (var s in scenes) if (s.name == name || (name == null && s.index == index)) return (s.name, s.index);
            return (name ?? "", index);
        }

        internal static void RequestLoad((string, int) scene) { pendingLoad = scene; }

        internal static void Load((string name, int index) scene)
        {
            foreach (GameObject go in GameObject.all.ToList())
                if (go.InScene && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            activeScene = new Scene(scene.name, scene.index);
            loadedObjects.Clear();
            loading = true;
            try
            {
                // A name or index that no builder was registered for still loads here: the old
                // scene's root objects are destroyed and an empty scene becomes active. Unity
                // instead reports an error and keeps the current scene.
                foreach (var s in scenes) if (s.name == scene.name && s.index == scene.index) s.build();
            }
            finally { loading = false; }
            foreach (GameObject go in loadedObjects.ToList())
                if (go.InScene && go.transform.parent == null && !go.awoken && go.activeInHierarchy) go.Activation(true);
            loadedObjects.Clear();
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && m.awake && m.enabled && c.gameObject.activeInHierarchy) m.Message("OnDisable");
                if (m != null) StopCoroutines(m);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy && go.InScene && go.awoken) go.Activation(false);
            Bury(go);
            go.transform.AttachTo(null);
        }

        static void Bury(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) Bury(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null) { StopCoroutines(m); if (m.awake) m.Message("OnDestroy"); }
                c.destroyed = true;
            }
            invokes.RemoveAll(i => i.owner.gameObject == go);
            go.destroyed = true;
            GameObject.all.Remove(go);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in routines)
                if (c.owner == owner) c.done = true;
        }

        static bool Due(Coroutine c, bool endOfFrame)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (w is WaitForSeconds) return Time.time >= c.until;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return Time.frameCount > c.frame;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object w = top.Current;
                if (w is IEnumerator) { c.stack.Push((IEnumerator)w); continue; }
                c.wait = w;
                c.frame = Time.frameCount;
                if (w is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)w).seconds;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal float until;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;

        internal static void Reset() { deltaTime = unscaledDeltaTime = time = 0; timeScale = 1; frameCount = 0; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        internal static AsyncOperation pending;

        /// <summary>The load takes place at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { EngineHost.RequestLoad(EngineHost.Resolve(sceneName, -1)); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(EngineHost.Resolve(null, sceneBuildIndex)); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Async(EngineHost.Resolve(sceneName, -1)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Async(EngineHost.Resolve(null, sceneBuildIndex)); }

        public static Scene GetActiveScene() { return EngineHost.activeScene; }

        static AsyncOperation Async((string, int) scene)
        {
            pending = new AsyncOperation(scene);
            return pending;
        }

        /// <summary>At a frame's end, a background load that may activate does so.</summary>
        internal static void Activate()
        {
            AsyncOperation op = pending;
            if (op == null || !op.allowSceneActivation) return;
            pending = null;
            // An allowed asynchronous load finishes at the end of the frame it was requested in,
            // or at the end of the first frame after allowSceneActivation turns true, and it has
            // no progress in between. In Unity the load runs in the background over several
            // frames.
            EngineHost.Load(op.scene);
            op.isDone = true;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly (string, int) scene;

        internal AsyncOperation((string, int) scene) { this.scene = scene; }

        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
