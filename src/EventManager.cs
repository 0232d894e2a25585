/*
 * Keeps one multicast Action per event name, built and cut down with delegate + and -;
 * TriggerEvent calls the listeners in the order they were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Named game events; listeners stay until removed.
/// </summary>
public static class EventManager
{
    private static Dictionary<string, Action> events = new Dictionary<string, Action>();

    public static void AddEventListener(string name, Action listener)
    {
        events.TryGetValue(name, out Action listeners);
        // A missing name gives null, and null + listener is just that listener; adding a listener
        // twice makes it run twice.
        events[name] = listeners + listener;
    }

    public static void RemoveEventListener(string name, Action listener)
    {
        if (events.TryGetValue(name, out Action listeners))
        {
            // When the last listener is removed, the name maps to null, which TriggerEvent skips.
            events[name] = listeners - listener;
        }
    }

    public static void TriggerEvent(string name)
    {
        if (events.TryGetValue(name, out Action listeners) && listeners != null)
        {
            listeners();
        }
    }
}

public static class Events
{
    public const string BUY = "BUY";
    public const string NO_MONEY = "NO_MONEY";
}

public static class EventNames
{
    public const string CLOUD_LOADED = "CLOUD_LOADED";
}
