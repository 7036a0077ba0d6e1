/*
 * Keeps listeners in lists keyed by the text of the event type, so any two event-type objects
 * whose ToString gives the same text share one list. AddEventListener creates a list the first
 * time a key is used, and DispatchEvent calls every function in that key's list. Instance is one
 * shared table, created when it is first read, while MonoEventBase creates tables of its own.
 */
using System;
using System.Collections.Generic;
using FenreLin.Event;
using UnityEngine;

/// <summary>
/// The game-wide event table. A listener object has at most one function per event type; a
/// handler that throws is logged and the others still run.
/// </summary>
public class EventDispatcher : IEventBase
{
    private static EventDispatcher instance;
    private readonly Dictionary<string, List<EventListener>> listeners = new Dictionary<string, List<EventListener>>();

    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventDispatcher();
            }
            return instance;
        }
    }

    public void Dispose()
    {
        listeners.Clear();
    }

    public void DispatchEvent(object eventType, object data = null)
    {
        List<EventListener> list;
        if (eventType == null || !listeners.TryGetValue(eventType.ToString(), out list))
        {
            return;
        }
        // Iterating over a copy lets a handler add or remove listeners without breaking the loop.
        // A listener removed during this dispatch is still called this time, and one added during
        // it is not.
        foreach (EventListener listener in list.ToArray())
        {
            try
            {
                // The message carries the text key, not the object that was passed to
                // DispatchEvent.
                listener.Function(new EventMessage(listener, listener.EventType, data));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public bool AddEventListener(object eventType, object listener, EventFunction function)
    {
        if (eventType == null || listener == null || function == null)
        {
            return false;
        }
        string key = eventType.ToString();
        List<EventListener> list;
        if (!listeners.TryGetValue(key, out list))
        {
            list = new List<EventListener>();
            listeners[key] = list;
        }
        // A second registration by the same listener object under this key is refused, and its
        // first function stays.
        if (list.Exists(l => l.Listener == listener))
        {
            return false;
        }
        list.Add(new EventListener(key, listener, function));
        return true;
    }

    public bool RemoveEventListener(object eventType, object listener)
    {
        List<EventListener> list;
        if (eventType == null || !listeners.TryGetValue(eventType.ToString(), out list))
        {
            return false;
        }
        // Returns true only when at least one registration was removed.
        return list.RemoveAll(l => l.Listener == listener) > 0;
    }

    public void RemoveAllEventListener(object listener)
    {
        foreach (List<EventListener> list in listeners.Values)
        {
            // Lists left empty stay in the table.
            list.RemoveAll(l => l.Listener == listener);
        }
    }
}
