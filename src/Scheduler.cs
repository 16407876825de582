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
        public float delay;
        public FunctionPointer fn;
        public bool loop;
    }

    private static List<Event> ms_events = new List<Event>();

    static Scheduler()
    {
        Singleton.AddReset(delegate { ms_events.Clear(); });
    }

    /// <summary>
    /// A looping event fires again every delay until the next fresh boot.
    /// </summary>
    public static void RegisterEvent(float delay, FunctionPointer fn, bool loop = false)
    {
        Event e = new Event();
        e.delay = delay / 1000f;
        e.time = Time.unscaledTime + e.delay;
        e.fn = fn;
        e.loop = loop;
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
            if (e.loop)
                e.time = now + e.delay;
            else
                ms_events.Remove(e);
            if (e.fn != null)
                e.fn();
        }
    }
}
