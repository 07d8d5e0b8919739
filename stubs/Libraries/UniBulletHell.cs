// Stand-in for Uni Bullet Hell's object pool: the singleton base, the pool and the bullet script.
// The pool hands out active copies of a prefab and reuses the ones released to it; no pre-warming,
// parenting or bullet movement.
using System.Collections.Generic;
using UnityEngine;

public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    // The scene's T, made on a new GameObject when there is none.
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType(typeof(T)) as T;
            if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    readonly Dictionary<GameObject, List<GameObject>> idle = new Dictionary<GameObject, List<GameObject>>();

    public GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation, bool forceInstantiate = false)
    {
        if (prefab == null) return null;
        List<GameObject> free;
        if (!forceInstantiate && idle.TryGetValue(prefab, out free))
        {
            while (free.Count > 0)
            {
                GameObject old = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                if (old == null) continue;
                old.transform.position = position;
                old.transform.rotation = rotation;
                old.SetActive(true);
                return old;
            }
        }
        GameObject go = Instantiate(prefab, position, rotation);
        go.SetActive(true);
        prefabOf[go] = prefab;
        return go;
    }

    // Objects the pool did not make are only deactivated (or destroyed).
    public void ReleaseGameObject(GameObject go, bool destroy = false)
    {
        if (go == null) return;
        if (destroy)
        {
            prefabOf.Remove(go);
            Destroy(go);
            return;
        }
        go.SetActive(false);
        GameObject prefab;
        if (!prefabOf.TryGetValue(go, out prefab)) return;
        List<GameObject> free;
        if (!idle.TryGetValue(prefab, out free)) idle[prefab] = free = new List<GameObject>();
        if (!free.Contains(go)) free.Add(go);
    }
}

public class UbhBullet : MonoBehaviour
{
}
