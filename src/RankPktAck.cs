/// <summary>
/// The answer to a score or rank request: the device's rank (0 without a score) and best score.
/// </summary>
public class RankPktAck : HttpPacketBase
{
    public int rank;
    public int score;

    public RankPktAck(string action)
    {
        action_ = action;
    }
}
