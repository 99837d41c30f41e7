using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of the scene's behaviours, filled by Initializer and looked up by type.
/// </summary>
public static class Finder
{
    private static List<Behaviour> registry = new List<Behaviour>();

    public static void Init(Behaviour[] all)
    {
        registry = new List<Behaviour>(all ?? new Behaviour[0]);
    }

    /// <summary>
    /// A type missing from the registry is searched among the active objects and remembered.
    /// </summary>
    public static T Find<T>()
    {
        foreach (Behaviour b in registry)
        {
            if (b && b is T)
            {
                return (T)(object)b;
            }
        }
        Object found = Object.FindObjectsOfType(typeof(T)).Length > 0 ? Object.FindObjectsOfType(typeof(T))[0] : null;
        if (found is Behaviour)
        {
            registry.Add((Behaviour)found);
        }
        return found ? (T)(object)found : default(T);
    }
}
