/*
 * Defines the request, the response and the response factory for the server time query, all
 * sharing the "base/currentTime" action. The factory reads the JSON "time" field as a 32-bit
 * integer into the response's timestamp.
 */
using UnityEngine;
using CodeTitans.JSon;

public class SyncTimePktFactory : HttpPacketFactory
{
    public override HttpPacketBase Create(IJSonObject json)
    {

        SyncTimePktAck packet = new SyncTimePktAck();
        packet.timestamp = json["time"].Int32Value;

        return packet;
    }

    public override string GetPacketAction()
    {

        return "base/currentTime";
    }
}

public class SyncTimePktAck : HttpPacketBase
{

    public int timestamp;
    public SyncTimePktAck()
    {
        action_ = "base/currentTime";
    }
}

public class SyncTimePktReq : HttpPacketBase
{
    public SyncTimePktReq()
    {
        action_ = "base/currentTime";
    }

    public override string GetRequire()
    {

        return base.GetRequire();
    }
}
