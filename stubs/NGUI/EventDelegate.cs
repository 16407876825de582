// Stands in for NGUI's EventDelegate, written for this project from its callers.
using System.Collections.Generic;

/// <summary>A callback kept in a list such as UITweener.onFinished.</summary>
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null)
            return false;
        mCallback();
        return true;
    }

    /// <summary>Runs each callback in order; ones added meanwhile run too.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null)
                list[i].Execute();
        }
    }
}
