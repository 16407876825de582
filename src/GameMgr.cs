using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The program's own start, added by the loading window: loads the tables and the player's data,
/// registers the windows every state needs, moves the loading bar and shows the login window;
/// then updates the states, the windows, the scheduler and the network session each frame.
/// </summary>
public class GameMgr : SingletonMonoBehaviour<GameMgr>
{
    /// <summary>The UI Root: windows and UI effects go under it.</summary>
    public Transform GUIRoot;

    private static readonly string[] ms_commonWindows = { "BusyWindow", "MessageBox", "TipsWindow", "RewardWindow" };

    protected override void Awake()
    {
        // A boot starts the game's singletons and the player's data anew.
        Singleton.ClearAll();
        base.Awake();
        GUIRoot = GameObject.Find("UI Root").transform;
        GameData.Init();
        StartCoroutine(Load());
    }

    private IEnumerator Load()
    {
        yield return null;
        LoadingWindow.Instance.SetProgress(30);
        yield return null;
        foreach (string name in ms_commonWindows)
        {
            WindowManager.Instance.Register(name);
        }
        LoadingWindow.Instance.SetProgress(70);
        yield return null;
        LoadingWindow.Instance.SetProgress(100);
        yield return null;
        LoadingWindow.Instance.ShowLogin(true);
        LoginWindow.Instance.gameObject.SetActive(true);
    }

    void Update()
    {
        Singleton<GameStateMgr>.Instance.Update();
        WindowManager.Instance.Update();
        Scheduler.Update();
        Singleton<HttpSession>.Instance.Update();
    }

    /// <summary>Whole days from the day of that Unix time to today, by the clock.</summary>
    public static int DiffDay(int timestamp)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime day = epoch.AddSeconds(timestamp).ToLocalTime().Date;
        DateTime today = epoch.AddSeconds(Clock.Instance.seconds).ToLocalTime().Date;
        return (today - day).Days;
    }
}
