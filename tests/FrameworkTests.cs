/*
 * Exercises the framework the screens rest on: the state manager refusing an unknown state, a
 * window's life from registration to destruction with its layer depth, and the message box's three
 * button modes. Each test starts at the login screen and inspects the rendered tree through
 * host.Show.
 */
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void UnknownStateIsRefusedAndTheCurrentStateStays()
    {
        Play.ToLogin();
        GameStateMgr states = Singleton<GameStateMgr>.Instance;
        string before = states.CurrentStateName;
        // A refused change must leave the current state untouched, so the name is compared before
        // and after.
        Assert.Throws<GameException>(() => states.ChangeState("NoSuchState"));
        Assert.Equal(before, states.CurrentStateName);
    }

    [Fact]
    public void WindowRegistersOpensUpdatesClosesAndIsDestroyed()
    {
        GameHost host = Play.ToLogin();
        WindowManager.Instance.Register("ExchangeWindow");
        ExchangeWindow window = SingletonWindow<ExchangeWindow>.Instance;
        Assert.False(window.IsOpened);
        Assert.Equal(30, window.Wnd.GetComponent<UIPanel>().depth);
        window.Open();
        Assert.True(window.IsOpened);
        Assert.Contains("Label \"请输入兑换码\"", host.Show());
        // Moving the window to the Message1 layer raises its panel depth from 30 to 60.
        window.ChangeToLayer(WindowDef.LayerType.Message1);
        Assert.Equal(60, window.Wnd.GetComponent<UIPanel>().depth);
        window.Close();
        Assert.DoesNotContain("BtnOk", host.Show());
        GameObject view = window.Wnd;
        WindowManager.Instance.UnregisterAndDestroy("ExchangeWindow");
        // Unity destroys objects at the end of a frame, so a frame must pass before the destroyed
        // view compares equal to null.
        host.Execute("frames 1");
        Assert.True(view == null);
        Assert.Null(SingletonWindow<ExchangeWindow>.Instance);
    }

    [Fact]
    public void MessageBoxButtonsRunTheirCallbacksByMode()
    {
        GameHost host = Play.ToLogin();
        List<string> called = new List<string>();
        MessageBox.Open("c", "ok only", MessageBox.Mode.Ok, a => called.Add("ok"), a => called.Add("cancel"));
        Assert.DoesNotContain("btn_cancel", host.Show());
        host.Execute("click btn_ok");
        MessageBox.Open("c", "ask", MessageBox.Mode.OkCancel, a => called.Add("ok"), a => called.Add("cancel"), () => called.Add("close"));
        Assert.DoesNotContain("btn_ads", host.Show());
        host.Execute("click btn_cancel");
        MessageBox.Open("c", "ask", MessageBox.Mode.OkCancelAds, null, null, () => called.Add("close"));
        Assert.Contains("btn_ads", host.Show());
        host.Execute("click btn_close");
        // The first box has no close callback and the third has no ok or cancel callback, so one
        // entry per box is expected, in click order.
        Assert.Equal(new[] { "ok", "cancel", "close" }, called);
        Assert.False(Play.Opened<MessageBox>());
    }
}
