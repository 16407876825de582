/// <summary>
/// Sends the player's best score of the infinite mode; the server keeps each device's best.
/// </summary>
public class ScorePktReq : HttpPacketBase
{
    public string imei;
    public int score;

    public ScorePktReq()
    {
        action_ = "rank/score";
    }
}
