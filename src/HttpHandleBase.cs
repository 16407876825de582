/// <summary>
/// Handles the answer packet of one action on the frame loop. HttpSession keys handles by
/// GetAction().
/// </summary>
public abstract class HttpHandleBase
{
    public abstract bool Excute(HttpPacketBase packet);

    public abstract string GetAction();
}
