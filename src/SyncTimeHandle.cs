/*
 * Handles the server time response: it closes the busy window and sets the game clock from the
 * timestamp. Unless the month card window is open, it then opens the sign-in gift window.
 */
using UnityEngine;

public class SyncTimeHandle : HttpHandleBase
{
    public override bool Excute(HttpPacketBase packet)
    {
        BusyWindow.Instance.Close();
        SyncTimePktAck ack = packet as SyncTimePktAck;
        // A reply with an error code returns false and leaves the clock unchanged, but the busy
        // window has already been closed.
        if (ack.error_code != 0)
        {
            return false;
        }

        Singleton<Clock>.Instance.SetGameTime(ack.timestamp);
        if (SingletonWindow<MonthCardWindow>.Instance != null && SingletonWindow<MonthCardWindow>.Instance.IsOpened)
            return true;
        SingletonWindow<NewSignGiftWindow>.Instance.Open();
        return true;
    }

    public override string GetAction()
    {

        return "base/currentTime";
    }
}
