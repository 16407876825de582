using Xunit;

public class FpsTests
{
    [Fact]
    public void FpsLabelShowsFrameTimeOnceASecond()
    {
        GameHost host = new GameHost();
        host.Boot();
        host.Execute("wait 3");
        Assert.Contains("FPS \"33.3ms 30.00FPS\"", host.Show());
    }
}
