/*
 * Two seconds after login, the FPS label reads 33.3ms at 30 FPS.
 */
using Xunit;

public class FpsTests
{
    [Fact]
    public void FpsLabelShowsFrameTimeOnceASecond()
    {
        GameHost host = Play.ToLogin();
        host.Execute("wait 2");
        Assert.Contains("FPS \"33.3ms 30.00FPS\"", host.Show());
    }
}
