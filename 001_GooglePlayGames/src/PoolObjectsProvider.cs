/*
 * Registers a prefab once and pre-warms the shared SceneResources pool by popping bufferSize
 * instances and pushing them back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the pooled prefabs and fills their pools ahead of use.
/// </summary>
public class PoolObjectsProvider : MonoBehaviour
{
    public int bufferSize = 1;
    public List<GameObject> objects = new List<GameObject>();

    public static PoolObjectsProvider Find()
    {
        return Finder.Find<PoolObjectsProvider>();
    }

    public void Add(GameObject obj)
    {
        if (!objects.Contains(obj))
        {
            objects.Add(obj);
        }
        // All instances are popped before any is pushed back, so each Pop in the loop must supply
        // a separate object. With bufferSize 0, only the registration happens.
        GameObject[] made = new GameObject[bufferSize];
        for (int i = 0; i < bufferSize; i++)
        {
            made[i] = SceneResources.Pop(obj, Vector3.zero, Quaternion.identity);
            made[i].SetActive(false);
        }
        foreach (GameObject instance in made)
        {
            SceneResources.Push(instance);
        }
    }
}
