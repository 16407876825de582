/// <summary>
/// Exchange-code request. sign is ExchangeWindow.MD5(code, appId, imei).
/// </summary>
public class ExchangePktReq : HttpPacketBase
{
    public string appId;
    public string code;
    public string imei;
    public string sign;

    public ExchangePktReq()
    {
        action_ = "exchange/code";
    }
}
