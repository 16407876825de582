/*
 * Two tests boot the game with Play.Boot and advance its clock through host.Execute, checking
 * first the splash logo sequence, then the loading window's progress label, the GameMgr component
 * and the login button.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashShowsLogoOneThenFadesLogoTwoThenLoadsTheGame()
    {
        GameHost host = Play.Boot();
        UITexture logo = GameObject.Find("Logo").GetComponent<UITexture>();
        Assert.Equal("Logo1", logo.mainTexture.name);
        host.Execute("wait 1.6");
        Assert.Equal("Logo2", logo.mainTexture.name);
        host.Execute("wait 1");
        // One second into the second logo, alpha is partway between 0.3 and 0.8.
        Assert.InRange(logo.color.a, 0.3f, 0.8f);
        host.Execute("wait 1.2");
        Assert.Equal(1f, logo.color.a);
        Assert.Null(GameObject.Find("LoadingWindow"));
        host.Execute("wait 3");
        // Unity's overloaded == treats a destroyed object as null, which Assert.Null would not
        // detect.
        Assert.True(logo == null);
        Assert.NotNull(GameObject.FindWithTag("Game"));
    }

    [Fact]
    public void LoadingShowsProgressAddsGameMgrAndShowsLogin()
    {
        GameHost host = Play.Boot();
        UILabel progress = null;
        // Polls up to 300 single frames until the label exists and reads "2%".
        for (int i = 0; i < 300 && (progress == null || progress.text != "2%"); ++i)
        {
            host.Execute("frames 1");
            GameObject go = GameObject.Find("lb_progress");
            progress = go == null ? null : go.GetComponent<UILabel>();
        }
        Assert.Equal("2%", progress.text);
        Assert.NotNull(GameObject.FindWithTag("Game").GetComponent<GameMgr>());
        host.Execute("frames 1");
        Assert.Equal("32%", progress.text);
        host.Execute("wait 1");
        Assert.DoesNotContain("LoadingWindow", host.Show());
        Assert.Contains("btn_Login", host.Show());
    }
}
