using CodeTitans.JSon;

/// <summary>
/// Builds the answer packet of one action from the server's JSON. HttpSession keys factories by
/// GetPacketAction().
/// </summary>
public abstract class HttpPacketFactory
{
    public abstract HttpPacketBase Create(IJSonObject json);

    public abstract string GetPacketAction();
}
