/*
 * Keeps, for each prefab, a list of inactive copies ready for reuse, and a map from each live copy
 * to its prefab. Spawn takes a free copy or instantiates a new one. Recycle returns a copy to its
 * prefab's list or destroys it. Both tables are emptied when Singleton resets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses recycled copies of a prefab. Spawn pools every prefab it is given; Recycle hides a
/// spawned copy for reuse and destroys anything else.
/// </summary>
public static class ObjectPool
{
    /// <summary>
    /// Keys are compared by reference, so two different prefab objects never share a pool.
    /// </summary>
    private static Dictionary<GameObject, List<GameObject>> ms_free =
        new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    private static Dictionary<GameObject, GameObject> ms_spawned =
        new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    static ObjectPool()
    {
        // After a reset, copies that are still live are no longer known, so recycling them
        // destroys them.
        Singleton.AddReset(delegate
        {
            ms_free.Clear();
            ms_spawned.Clear();
        });
    }

    public static void CreatePool(this GameObject prefab)
    {
        if (prefab != null && !ms_free.ContainsKey(prefab))
            ms_free.Add(prefab, new List<GameObject>());
    }

    public static GameObject Spawn(GameObject prefab, Transform parent = null, bool worldPositionStays = false)
    {
        CreatePool(prefab);
        List<GameObject> free = ms_free[prefab];
        GameObject go = null;
        // Copies destroyed with their parent while pooled are dropped.
        while (go == null && free.Count > 0)
        {
            go = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }

        if (go == null)
        {
            // Only new copies use worldPositionStays; reused copies take the prefab's local
            // position, rotation and scale under the new parent.
            go = Object.Instantiate(prefab, parent, worldPositionStays);
        }
        else
        {
            Transform t = go.transform;
            t.SetParent(parent, false);
            t.localPosition = prefab.transform.localPosition;
            t.localRotation = prefab.transform.localRotation;
            t.localScale = prefab.transform.localScale;
            go.SetActive(true);
        }
        ms_spawned[go] = prefab;
        return go;
    }

    public static void Recycle(GameObject go)
    {
        if (go == null)
            return;

        GameObject prefab;
        if (ms_spawned.TryGetValue(go, out prefab))
        {
            // Removing the entry means a second Recycle of the same copy destroys it rather than
            // listing it twice.
            ms_spawned.Remove(go);
            go.SetActive(false);
            ms_free[prefab].Add(go);
        }
        else
        {
            Object.Destroy(go);
        }
    }
}
