using CodeTitans.JSon;

/// <summary>
/// Builds the rank answer of "rank/score" or "rank/get", which the server answers alike.
/// </summary>
public class RankPktFactory : HttpPacketFactory
{
    private readonly string action_;

    public RankPktFactory(string action)
    {
        action_ = action;
    }

    public override HttpPacketBase Create(IJSonObject json)
    {
        RankPktAck packet = new RankPktAck(action_);
        packet.rank = json["rank"].Int32Value;
        packet.score = json["score"].Int32Value;
        return packet;
    }

    public override string GetPacketAction()
    {
        return action_;
    }
}
