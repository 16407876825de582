/// <summary>
/// The lanes: lane -1, 0 and 1 lie at x = lane * trackWidth.
/// </summary>
public class SceneHelper
{
    public float trackWidth = 2.5f;
}
