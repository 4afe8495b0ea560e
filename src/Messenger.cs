using System;
using System.Collections.Generic;

/// <summary>
/// The game's event bus. Listeners of an event take no argument or one of the type it is
/// broadcast with; removing one that was never added does nothing.
/// </summary>
public static class Messenger
{
    private static readonly Dictionary<EventID, Delegate> Listeners = new Dictionary<EventID, Delegate>();

    public static void AddListener(EventID id, Callback handler)
    {
        Add(id, handler);
    }

    /// <summary>
    /// A permanent listener is one meant to outlive the scene that added it, such as a config's.
    /// </summary>
    public static void AddListener<T>(EventID id, Callback<T> handler, bool permanent = false)
    {
        Add(id, handler);
    }

    public static void RemoveListener(EventID id, Callback handler)
    {
        Remove(id, handler);
    }

    public static void RemoveListener<T>(EventID id, Callback<T> handler)
    {
        Remove(id, handler);
    }

    public static void Broadcast(EventID id)
    {
        Delegate listeners;
        if (Listeners.TryGetValue(id, out listeners))
        {
            ((Callback)listeners)();
        }
    }

    public static void Broadcast<T>(EventID id, T arg)
    {
        Delegate listeners;
        if (Listeners.TryGetValue(id, out listeners))
        {
            ((Callback<T>)listeners)(arg);
        }
    }

    private static void Add(EventID id, Delegate handler)
    {
        Delegate listeners;
        Listeners.TryGetValue(id, out listeners);
        Listeners[id] = Delegate.Combine(listeners, handler);
    }

    private static void Remove(EventID id, Delegate handler)
    {
        Delegate listeners;
        if (Listeners.TryGetValue(id, out listeners))
        {
            listeners = Delegate.Remove(listeners, handler);
            if (listeners == null)
            {
                Listeners.Remove(id);
            }
            else
            {
                Listeners[id] = listeners;
            }
        }
    }
}
