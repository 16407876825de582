/// <summary>
/// Asks the server for the device's rank and score.
/// </summary>
public class RankPktReq : HttpPacketBase
{
    public string imei;

    public RankPktReq()
    {
        action_ = "rank/get";
    }
}
