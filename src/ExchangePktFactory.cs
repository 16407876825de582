/*
 * Builds an ExchangePktAck from the server's JSON, turning each element of its items array into an
 * ItemData from its id and num fields.
 */
using CodeTitans.JSon;

public class ExchangePktFactory : HttpPacketFactory
{
    public override HttpPacketBase Create(IJSonObject json)
    {
        ExchangePktAck packet = new ExchangePktAck();
        foreach (IJSonObject item in json["items"].ArrayItems)
        {
            packet.items.Add(new ItemData(item["id"].Int32Value, item["num"].Int32Value));
        }
        return packet;
    }

    public override string GetPacketAction()
    {
        return "exchange/code";
    }
}
