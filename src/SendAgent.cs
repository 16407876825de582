using UnityEngine;

/// <summary>
/// The requests that the menus send to the game server. The device id stands for the player.
/// </summary>
public static class SendAgent
{
    /// <summary>
    /// Asks the server's time; SyncTimeHandle closes the busy window when the answer comes.
    /// </summary>
    public static void SendSyncTimeReq()
    {
        BusyWindow.Instance.Open();
        Singleton<HttpSession>.Instance.SendPost(new SyncTimePktReq());
    }

    public static void SendScoreReq(int score)
    {
        ScorePktReq req = new ScorePktReq();
        req.imei = SystemInfo.deviceUniqueIdentifier;
        req.score = score;
        Singleton<HttpSession>.Instance.SendPost(req);
    }

    public static void SendGetRankReq()
    {
        RankPktReq req = new RankPktReq();
        req.imei = SystemInfo.deviceUniqueIdentifier;
        Singleton<HttpSession>.Instance.SendPost(req);
    }
}
