/*
 * Two static maps hold the pool's state: pooled keeps the idle copies under their prefab, and
 * spawned maps each copy now in use back to its prefab, so Recycle can find the list it returns
 * to. Both CreatePool and Spawn register a prefab the first time they see it. The generic
 * overloads only pass the component's GameObject on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of a prefab for reuse: Spawn takes one (or makes one) and activates it,
/// Recycle deactivates it and puts it back.
/// </summary>
public static class ObjectPool
{
    private static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    private static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

    public static void CreatePool<T>(T prefab, int initialPoolSize) where T : Component
    {
        CreatePool(prefab.gameObject, initialPoolSize);
    }

    public static void CreatePool(GameObject prefab, int initialPoolSize)
    {
        // A null prefab, or one already registered, is left as it is, so a second call adds no
        // copies even with a larger size.
        if (prefab == null || pooled.ContainsKey(prefab)) return;
        List<GameObject> list = new List<GameObject>();
        pooled.Add(prefab, list);
        for (int i = 0; i < initialPoolSize; i++) {
            // Copies are made under the prefab's own parent.
            GameObject obj = Object.Instantiate(prefab, prefab.transform.parent);
            obj.SetActive(false);
            list.Add(obj);
        }
    }

    public static T Spawn<T>(T prefab) where T : Component
    {
        return Spawn(prefab.gameObject).GetComponent<T>();
    }

    public static GameObject Spawn(GameObject prefab)
    {
        List<GameObject> list;
        if (!pooled.TryGetValue(prefab, out list)) {
            list = new List<GameObject>();
            pooled.Add(prefab, list);
        }
        // Copies destroyed while idle are dropped from the list first, so a destroyed object is
        // never handed out.
        list.RemoveAll(obj => obj == null);
        GameObject spawn;
        if (list.Count > 0) {
            spawn = list[0];
            list.RemoveAt(0);
        } else {
            spawn = Object.Instantiate(prefab, prefab.transform.parent);
        }
        spawned[spawn] = prefab;
        spawn.SetActive(true);
        return spawn;
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        GameObject spawn = Spawn(prefab);
        spawn.transform.position = position;
        return spawn;
    }

    /// <summary>The copies of the prefab that are out of the pool now.</summary>
    public static List<GameObject> GetSpawned(GameObject prefab)
    {
        List<GameObject> list = new List<GameObject>();
        foreach (KeyValuePair<GameObject, GameObject> pair in spawned) {
            // Copies destroyed while in use are skipped here, though their entries stay in
            // spawned.
            if (pair.Value == prefab && pair.Key != null) list.Add(pair.Key);
        }
        return list;
    }

    public static int CountSpawned(GameObject prefab)
    {
        return GetSpawned(prefab).Count;
    }

    public static void Recycle<T>(T obj) where T : Component
    {
        Recycle(obj.gameObject);
    }

    public static void Recycle(GameObject obj)
    {
        GameObject prefab;
        // An object this pool did not hand out, or one already recycled, is destroyed rather than
        // pooled.
        if (spawned.TryGetValue(obj, out prefab)) {
            spawned.Remove(obj);
            // This list exists, because Spawn registered the prefab before handing the copy out.
            pooled[prefab].Add(obj);
            obj.SetActive(false);
        } else {
            Object.Destroy(obj);
        }
    }
}
