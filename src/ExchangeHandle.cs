/// <summary>
/// Closes the busy window, then grants and shows the code's items, or tips why the server refused.
/// </summary>
public class ExchangeHandle : HttpHandleBase
{
    public override bool Excute(HttpPacketBase packet)
    {
        BusyWindow.Instance.Close();
        ExchangePktAck ack = packet as ExchangePktAck;
        if (ack.error_code != 0)
        {
            TipsWindow.Open(Reason(ack.error_code));
            return false;
        }
        GameData.AddItem(ack.items);
        SingletonWindow<RewardWindow>.Instance.Open(ack.items, ConfigMultilingualDataMgr.Get(22).value);
        return true;
    }

    private static string Reason(int errorCode)
    {
        switch (errorCode)
        {
            case 1: return "兑换码校验失败";
            case 2: return "兑换码不存在";
            case 3: return "兑换码已使用";
            default: return "请检查网络连接是否正常";
        }
    }

    public override string GetAction()
    {
        return "exchange/code";
    }
}
