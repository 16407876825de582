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

    /// <summary>
    /// Plays the newbie run to its result: each 100 m two coins in the middle, a magnet on the
    /// left, then a monster in the middle, hit as it comes.
    /// </summary>
    public static void NewbieRun(GameHost host)
    {
        Player player = Player.Instance;
        Until(host, () =>
        {
            float z = player.cachedTr.position.z % 100;
            int lane = z < 12 || z > 30 && z < 70 ? 0 : -1;
            if (player.curTrack != lane)
                host.Execute(lane < player.curTrack ? "key LeftArrow" : "key RightArrow");
            if (z > 54 && z < 60)
                host.Execute("click drag");
            return Opened<LevelResultWindow>();
        });
    }

    /// <summary>Logs in as a player past the newbie guide, with the heroes given.</summary>
    public static GameHost ToMain(params int[] heroes)
    {
        GameHost host = ToLogin();
        GameData.guideData.guide_id = 3;
        foreach (int id in heroes)
            GameData.AddPlayer(id);
        host.Execute("click btn_Login");
        return host;
    }

    /// <summary>From the menu into the infinite shop.</summary>
    public static GameHost ToShop(GameHost host = null)
    {
        host = host ?? ToMain();
        host.Execute("click btn_kupao");
        host.Execute("wait 1");
        return host;
    }

    /// <summary>From the infinite shop into a run.</summary>
    public static GameHost ToRun(GameHost host = null)
    {
        host = host ?? ToShop();
        host.Execute("click btn_start");
        host.Execute("wait 1.7");
        return host;
    }

    /// <summary>The text of the one active label whose path ends so.</summary>
    public static string Label(GameHost host, string path)
    {
        return host.FindActive(path, out _).GetComponent<UILabel>().text;
    }

    public static bool Opened<T>() where T : Window
    {
        return SingletonWindow<T>.Instance != null && SingletonWindow<T>.Instance.IsOpened;
    }

    /// <summary>Steps frames until done, at most the frames given.</summary>
    public static void Until(GameHost host, System.Func<bool> done, int frames = 900)
    {
        for (int i = 0; i < frames && !done(); ++i)
            host.Execute("frames 1");
        Assert.True(done());
    }
}
