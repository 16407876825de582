using System;
using UnityEngine;

/// <summary>
/// The server's time once SetGameTime has given it, advancing with unscaled game time; the
/// machine's time, advancing with the game's real time, until then.
/// </summary>
public class Clock : Singleton<Clock>
{
    private bool m_synchronized = false;
    private long m_serverSeconds;
    private float m_setAt;
    // The machine's time when the game started; it then advances with the game's real time.
    private long m_clientStart = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)Time.realtimeSinceStartup;

    public long seconds
    {
        get
        {
            if (!m_synchronized)
                return ClientSeconds;
            return m_serverSeconds + (long)(Time.unscaledTime - m_setAt);
        }
    }

    public long ClientSeconds
    {
        get { return m_clientStart + (long)Time.realtimeSinceStartup; }
    }

    public bool IsTimeSynchronized()
    {
        return m_synchronized;
    }

    public void SetGameTime(int timestamp)
    {
        m_serverSeconds = timestamp;
        m_setAt = Time.unscaledTime;
        m_synchronized = true;
    }

    public void SyncServerTime()
    {
        SendAgent.SendSyncTimeReq();
    }
}
