using System;
using System.Collections.Generic;

/// <summary>
/// One instance of T, created on first use. Singleton.ClearAll() drops every instance (and every
/// other reset registered with Singleton.AddReset) so that a fresh boot starts anew.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T ms_instance = null;

    static Singleton()
    {
        Singleton.AddReset(delegate { ms_instance = null; });
    }

    public static T Instance
    {
        get
        {
            if (ms_instance == null)
            {
                ms_instance = new T();
            }
            return ms_instance;
        }
    }
}

/// <summary>
/// The resets of all singletons and static game state, for a fresh boot.
/// </summary>
public static class Singleton
{
    private static List<Action> ms_resets = new List<Action>();

    public static void AddReset(Action reset)
    {
        ms_resets.Add(reset);
    }

    public static void ClearAll()
    {
        foreach (Action reset in ms_resets.ToArray())
        {
            reset();
        }
    }
}
