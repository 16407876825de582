using UnityEngine;
using Xunit;

// Tests share the engine's world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program through the host as the player does.</summary>
public static class Play
{
    public static GameHost Boot()
    {
        GameHost host = new GameHost();
        host.Boot();
        return host;
    }

    /// <summary>Through the splash and the loading, up to the login window.</summary>
    public static GameHost ToLogin()
    {
        GameHost host = Boot();
        host.Execute("wait 8");
        return host;
    }

    public static bool Logged(string text)
    {
        return Engine.Log.Exists(l => l.Contains(text));
    }
}
