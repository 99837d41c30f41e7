/*
 * Instances are filed by prefab: Pop records which prefab each new instance came from, and Push
 * uses that record to return the instance to that prefab's stack so a later Pop can hand it out
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of instances per prefab: Pop reuses a pushed instance or makes a new one.
/// </summary>
public static class SceneResources
{
    private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

    public static GameObject Pop(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        Stack<GameObject> pool;
        // Instances destroyed since they were pushed test false and are dropped. The loop ends
        // when the stack is empty or missing, and then a new instance is made.
        while (pools.TryGetValue(prefab, out pool) && pool.Count > 0)
        {
            GameObject pooled = pool.Pop();
            if (pooled)
            {
                pooled.transform.position = position;
                pooled.transform.rotation = rotation;
                return pooled;
            }
        }
        GameObject instance = Object.Instantiate(prefab, position, rotation);
        prefabs[instance] = prefab;
        return instance;
    }

    public static void Push(GameObject obj)
    {
        GameObject prefab;
        // An object that Pop never made is filed under itself, so only a Pop that uses that same
        // object as its prefab will reuse it.
        if (!prefabs.TryGetValue(obj, out prefab))
        {
            prefab = obj;
        }
        if (!pools.ContainsKey(prefab))
        {
            pools[prefab] = new Stack<GameObject>();
        }
        // A second push of the same instance is ignored, so one instance is never handed out
        // twice.
        if (!pools[prefab].Contains(obj))
        {
            pools[prefab].Push(obj);
        }
    }
}
