// Stand-in for the engine: objects, game objects, components and scripts. Nothing is drawn; the
// objects keep their state for a caller to read, and the frame loop (EngineHost) sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !Dead(o); }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Dead(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// ToString gives only the name here; Unity's gives the name followed by the type in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) EngineHost.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.Live())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool keptOnLoad, template, awoken;
        [NonSerialized] bool selfActive = true;

        /// <summary>
        /// Any string is accepted as a tag here, where Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>Every object made and not yet destroyed, templates included.</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
            if (EngineHost.loading) EngineHost.loadedObjects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>In the scene: not destroyed and not part of a template (prefab).</summary>
        internal bool InScene { get { return !destroyed && !transform.root.gameObject.template; } }

        /// <summary>Live scene objects, active ones only.</summary>
        internal static IEnumerable<GameObject> Live() { return all.Where(g => g.InScene && g.activeInHierarchy).ToList(); }

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy && InScene && !EngineHost.loading) Activation(value);
        }

        /// <summary>Sends the activation messages to this object and its active children.</summary>
        internal void Activation(bool on)
        {
            if (on)
            {
                if (!awoken)
                {
                    awoken = true;
                    foreach (AudioSource a in components.OfType<AudioSource>()) if (a.playOnAwake) a.Play();
                    foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) m.Wake();
                }
                foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) if (m.enabled && !m.destroyed) m.Message("OnEnable");
            }
            else
            {
                foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                {
                    EngineHost.StopCoroutines(m);
                    if (m.enabled && m.awake) m.Message("OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Activation(on);
        }

        public Component AddComponent(Type type)
        {
            Component c;
            if (type == typeof(RectTransform) && components.Count > 0 && !(components[0] is RectTransform))
            {
                RectTransform rect = new RectTransform();
                rect.gameObject = this;
                rect.TakePlaceOf(transform);
                c = components[0] = rect;
            }
            else if (type == typeof(Transform) && components.Count > 0) return transform;
            else
            {
                c = (Component)Activator.CreateInstance(type, true);
                components.Add(c);
            }
            c.gameObject = this;
            c.name = name;
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (c is MonoBehaviour && activeInHierarchy && InScene && !EngineHost.loading)
            {
                // A script added to an active object wakes at once, as in the engine.
                awoken = true;
                MonoBehaviour m = (MonoBehaviour)c;
                m.Wake();
                if (m.enabled) m.Message("OnEnable");
            }
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// A tag that no live object has gives null here, even a tag that was never defined. Unity
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Live().FirstOrDefault(g => g.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().Where(g => g.tag == tag).ToArray(); }

        /// <summary>Calls the named method, public or not, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // When no script has the method, nothing happens here; with Unity's default
            // RequireReceiver option an error is logged.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed) m.Message(methodName, value);
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                MonoBehaviour m = this as MonoBehaviour;
                if (m != null && m.awake && gameObject.activeInHierarchy && gameObject.InScene)
                    m.Message(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awake, started;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message method if the script has one; a coroutine method starts as a coroutine.</summary>
        internal bool Message(string name, object value = null)
        {
            MethodInfo mi = Find(GetType(), name);
            if (mi == null) return false;
            object[] args = mi.GetParameters().Length == 1 ? new[] { value } : null;
            object result;
            try { result = mi.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator) StartCoroutine((IEnumerator)result);
            return true;
        }

        internal void Wake()
        {
            if (awake) return;
            awake = true;
            Message("Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.Start(this, routine); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
    }

    /// <summary>Copies objects as Instantiate does.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = EngineHost.loading;
            EngineHost.loading = false;
            GameObject copy = CopyTree(source, map, null);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            EngineHost.loading = wasLoading;
            if (wasLoading) EngineHost.loadedObjects.Add(copy);
            else if (copy.activeInHierarchy) copy.Activation(true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component made = c is Transform ? copy.AddComponent(c.GetType()) : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    made.gameObject = copy;
                    copy.components.Add(made);
                }
                map[c] = made;
            }
            copy.transform.CopyPlacement(source.transform);
            if (parent != null) copy.transform.AttachTo(parent);
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map, copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Component).Assembly;
                    if (f.IsNotSerialized || f.IsInitOnly || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a [Serializable] class, is shared
            // between the clone and the original here, where Unity's serialization gives the clone
            // its own copy. Only arrays and generic lists get new containers, with their elements
            // remapped.
            return value;
        }
    }
}
