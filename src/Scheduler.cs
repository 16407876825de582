using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls functions once their delay (milliseconds of unscaled game time) has passed; GameMgr calls
/// Update each frame.
/// </summary>
public static class Scheduler
{
    private class Event
    {
        public float time;
        public FunctionPointer fn;
    }

    private static List<Event> ms_events = new List<Event>();

    static Scheduler()
    {
        Singleton.AddReset(delegate { ms_events.Clear(); });
    }

    /// <summary>
    /// loop is not supported.
    /// </summary>
    public static void RegisterEvent(float delay, FunctionPointer fn, bool loop = false)
    {
        Event e = new Event();
        e.time = Time.unscaledTime + delay / 1000f;
        e.fn = fn;
        ms_events.Add(e);
    }

    public static void Update()
    {
        float now = Time.unscaledTime;
        Event[] events = ms_events.ToArray();
        for (int i = 0; i < events.Length; ++i)
        {
            Event e = events[i];
            if (e.time > now)
                continue;
            ms_events.Remove(e);
            if (e.fn != null)
                e.fn();
        }
    }
}
