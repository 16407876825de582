using System.Collections.Generic;
using Xunit;

/// <summary>The rules of the player's data and the config that the jobs rest on.</summary>
public class DataTests
{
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
    public void ChannelGiftSettingsApply()
    {
        Play.ToLogin();
        ConfigGiftDefaultDataMgr.ClassifySystemConfig("pattern=1;sdk_logic=2;gold=3;city=");
        Assert.Equal(1, ConfigGiftDefaultDataMgr.pattern);
        Assert.Equal(2, ConfigGiftDefaultDataMgr.sdk_logic);
        Assert.Equal(3, ConfigGiftDefaultDataMgr.GoldSceneDefaultGiftDatas[0].Id);
        Assert.Empty(ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas);
    }
}
