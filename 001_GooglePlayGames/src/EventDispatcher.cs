/*
 * Keeps per-name lists of owner and handler pairs. CallEvent first drops listeners whose Unity
 * owner has been destroyed, then runs the rest from a snapshot.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Global string-keyed events. Handlers of an owner that has been destroyed are dropped.
/// </summary>
public static class EventDispatcher
{
    private class Listener
    {
        public object owner;
        public Action<object> handler;
    }

    private static readonly Dictionary<string, List<Listener>> events = new Dictionary<string, List<Listener>>();

    public static void RegisterEvent(string eventName, object owner, Action<object> handler)
    {
        if (!events.ContainsKey(eventName))
        {
            events[eventName] = new List<Listener>();
        }
        // There is no duplicate check: a pair registered twice runs twice, and UnregisterEvent
        // removes every match.
        events[eventName].Add(new Listener { owner = owner, handler = handler });
    }

    public static void UnregisterEvent(string eventName, object owner, Action<object> handler)
    {
        if (events.ContainsKey(eventName))
        {
            events[eventName].RemoveAll(l => l.owner == owner && l.handler == handler);
        }
    }

    public static void CallEvent(string eventName, object data)
    {
        if (!events.ContainsKey(eventName))
        {
            return;
        }
        List<Listener> listeners = events[eventName];
        listeners.RemoveAll(l => l.owner is UnityEngine.Object && !(UnityEngine.Object)l.owner);
        // The snapshot lets handlers register or unregister during dispatch. Owners that are not
        // Unity objects, such as a Type, are never dropped.
        foreach (Listener l in listeners.ToArray())
        {
            l.handler(data);
        }
    }
}
