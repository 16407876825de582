using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void TimeSyncReachesTheServerAndSetsTheClock()
    {
        GameHost host = Play.ToLogin();
        Assert.False(Clock.Instance.IsTimeSynchronized());
        Clock.Instance.SyncServerTime();
        Assert.True(SingletonWindow<BusyWindow>.Instance.IsOpened);
        for (int i = 0; i < 100 && !Clock.Instance.IsTimeSynchronized(); ++i)
            host.Execute("frames 1");
        Assert.True(Clock.Instance.IsTimeSynchronized());
        Assert.False(SingletonWindow<BusyWindow>.Instance.IsOpened);
        Assert.InRange(Clock.Instance.seconds - Clock.Instance.ClientSeconds, -5, 5);
    }

    [Fact]
    public void RoleTypesMapToHeroIdsOnlyWithinTheRoleRange()
    {
        Assert.Equal(10001, ItemDef.RoleTypeToId(ItemDef.SubTypes.Role1));
        Assert.Equal(10007, ItemDef.RoleTypeToId(ItemDef.SubTypes.Role7));
        Assert.Equal(0, ItemDef.RoleTypeToId(ItemDef.SubTypes.Role1 - 1));
        Assert.Equal(0, ItemDef.RoleTypeToId(ItemDef.SubTypes.Role7 + 1));
    }

    [Fact]
    public void ItemCountsChangeAndRaiseTheirEvents()
    {
        Play.ToLogin();
        List<string> raised = new List<string>();
        GameAction.itemChangeAction += (id, num) => raised.Add("item " + id + " " + num);
        GameAction.tiliChangeAction += (tili, inf) => raised.Add("tili " + tili);
        int gold = GameData.gold;
        GameData.AddItem(2, 100);
        Assert.Equal(gold + 100, GameData.gold);
        int tili = GameData.globalData.tili;
        GameData.AddItem(3, -2);
        Assert.Equal(tili - 2, GameData.globalData.tili);
        GameData.SetItemNum(5, 4);
        Assert.Equal(4, GameData.GetItemNum(5));
        Assert.Contains("item 2 " + (gold + 100), raised);
        Assert.Contains("tili " + (tili - 2), raised);
        Assert.Contains("item 5 4", raised);
    }

    [Fact]
    public void DailyLimitsStopForTheDayAndComeBackTheNext()
    {
        Play.ToLogin();
        GameData.GlobalData data = GameData.globalData;
        while (data.CanAdForDiamondFree())
            data.RefleshAdForDiamondFree();
        Assert.True(data.CanAdFreeTiliReward());
        Clock.Instance.SetGameTime((int)Clock.Instance.ClientSeconds + 86400);
        Assert.True(data.CanAdForDiamondFree());
    }

    [Fact]
    public void ChannelGiftSettingsApplyAndAMalformedStringChangesNothing()
    {
        Play.ToLogin();
        ConfigGiftDefaultDataMgr.ClassifySystemConfig("pattern=1;sdk_logic=2;gold=3;city=");
        Assert.Equal(1, ConfigGiftDefaultDataMgr.pattern);
        Assert.Equal(2, ConfigGiftDefaultDataMgr.sdk_logic);
        Assert.Equal(3, ConfigGiftDefaultDataMgr.GoldSceneDefaultGiftDatas[0].Id);
        Assert.Empty(ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas);
        ConfigGiftDefaultDataMgr.ClassifySystemConfig("pattern=0;gold=99;bogus");
        Assert.Equal(1, ConfigGiftDefaultDataMgr.pattern);
        Assert.Equal(3, ConfigGiftDefaultDataMgr.GoldSceneDefaultGiftDatas[0].Id);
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
        Assert.Equal(new[] { "ok", "cancel", "close" }, called);
        Assert.False(SingletonWindow<MessageBox>.Instance.IsOpened);
    }
}
