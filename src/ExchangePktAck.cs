using System.Collections.Generic;

/// <summary>
/// The answer to an exchange code: the items it grants. error_code 1: bad sign, 2: unknown code,
/// 3: already used on this device.
/// </summary>
public class ExchangePktAck : HttpPacketBase
{
    public List<ItemData> items = new List<ItemData>();

    public ExchangePktAck()
    {
        action_ = "exchange/code";
    }
}
