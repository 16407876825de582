/// <summary>
/// Keeps the rank (the rank badge reads it) and shows it in a tip.
/// </summary>
public class RankHandle : HttpHandleBase
{
    private readonly string action_;

    public RankHandle(string action)
    {
        action_ = action;
    }

    public override bool Excute(HttpPacketBase packet)
    {
        RankPktAck ack = packet as RankPktAck;
        if (ack.error_code != 0)
        {
            return false;
        }

        GameData.globalData.lastRank = ack.rank;
        MainWindow.RefleshBtnsTR();
        TipsWindow.Open(string.Format("当前排名：{0}  最高分：{1}", ack.rank, ack.score));
        return true;
    }

    public override string GetAction()
    {
        return action_;
    }
}
