/*
 * Checks the infinite shop and the run itself: buying and toggling start items, paying for or
 * declining the shortfall at the start, the blessing roll, stamina, lanes, swipes, buffs, damage
 * and revival. Each test boots a fresh host through Play and reads state from GameData,
 * ItemShopDataMgr, the Player singleton and the KupaoData counters. Waits and frame steps let the
 * run advance between checks. Shop rows are addressed by the index suffix on their path, as in
 * btn_buy#1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void InfiniteShopListsBuysAndTogglesItemsThenTheStartSpendsStaminaAndEntersTheRun()
    {
        GameHost host = Play.ToShop();
        // The shop is left and entered again so that the reward level set next is shown when it
        // rebuilds.
        host.Execute("click Btn_return");
        GameData.resultData.CurInfiniteRewardLv = 1;
        Play.ToShop(host);
        host.Execute("press AnchorCenter/Bg/reward down");
        string show = host.Show();
        Assert.Contains("item_2", show);
        Assert.Contains("name \"双倍积分\"", show);
        Assert.Contains("Label \"30\"", show);
        // Before anything is bought, no count label is shown.
        Assert.DoesNotContain("count", show);

        host.Execute("click ShopItem(Clone)/btn_buy#1");
        // The first item costs 20 of the starting 100 diamonds, adds one item 101 and marks it in
        // use.
        Assert.Equal(80, GameData.diamond);
        Assert.Equal(1, GameData.GetItemNum(101));
        Assert.True(ItemShopDataMgr.InfiniteStartUsingItemDict[101]);
        Assert.Contains("count \"1\"", host.Show());
        host.Execute("click ShopItem(Clone)/BTN_Open#1");
        // BTN_Open toggles the in-use flag, so 101 is now off and 103 is on even though none is
        // owned.
        Assert.False(ItemShopDataMgr.InfiniteStartUsingItemDict[101]);
        Assert.DoesNotContain("BG", host.Show());
        host.Execute("click ShopItem(Clone)/BTN_Open#3");
        Assert.True(ItemShopDataMgr.InfiniteStartUsingItemDict[103]);

        host.Execute("click btn_start");
        // Starting with an unowned item selected asks to buy it for 20 diamonds, and accepting
        // leaves 60.
        Assert.Contains("已选道具不足，是否花费20钻石购买？", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.Equal(60, GameData.diamond);
        Assert.Equal(2000, GameData.gold);
        // Gold stays at 2000 and stamina is 25 once the start has spent it.
        Assert.Equal(25, GameData.globalData.tili);
        host.Execute("wait 1.7");
        Assert.Equal("GameState_Kupao", Singleton<GameStateMgr>.Instance.CurrentStateName);
        // Item 101 is untouched because it was toggled off.
        Assert.Equal(1, GameData.GetItemNum(101));
        Assert.NotNull(Player.Instance);
        Assert.Contains("lb_score", host.Show());
    }

    [Fact]
    public void ShortOfCurrencyOffersABundleABlessingRollsABuffAndShortOfStaminaTheRunWaits()
    {
        GameHost host = Play.ToShop();
        GameData.diamond = 10;
        host.Execute("click ShopItem(Clone)/btn_buy#1");
        // With 10 diamonds, buying offers the diamond bundle and grants nothing.
        Assert.Contains("只需6元，立得100钻石", host.Show());
        Assert.Equal(0, GameData.GetItemNum(101));
        host.Execute("click MessageBox/AnchorCenter/btn_close");

        GameData.diamond = 100;
        host.Execute("click ShopItem(Clone)/btn_buy#4");
        // The blessing row costs 30 diamonds, and the spend-diamond task counts the same 30.
        Assert.Equal(70, GameData.diamond);
        Assert.Equal(30, GameData.GetTaskNum(GameData.TaskType.SpendDiamond, 0));
        int bless = GameData.globalData.bless_infinite;
        Assert.InRange(bless, 26001, 26003);
        string show = host.Show();
        Assert.Contains("lb_bless \"" + ConfigBuffDataMgr.Get(bless).desc + "\"", show);
        // The rolled blessing lies in 26001 to 26003, and the shown num is the blessing minus
        // 25999, so 26002 shows 2.
        Assert.Contains("num \"" + (bless - 25999) + "\"", show);

        GameData.globalData.tili = 2;
        host.Execute("click btn_start");
        Assert.Contains("体力不足，看广告可免费获得体力", host.Show());
        host.Execute("wait 2");
        Assert.Equal("GameState_Main", Singleton<GameStateMgr>.Instance.CurrentStateName);
        // With stamina 2 the start shows the stamina message, returns to main after 2 s and spends
        // nothing.
        Assert.Equal(2, GameData.globalData.tili);
    }

    [Fact]
    public void RunLaysPiecesPicksUpCoinsChangesLaneTakesDamageAndGivingUpOpensTheResult()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        KupaoData data = Singleton<KupaoData>.Instance;
        host.Execute("wait 1");
        Assert.Equal(3, data.GetTotalCoins());
        // After one second, three coins are picked up and the score exceeds the distance by 29 to
        // 31.
        Assert.InRange(data.GetTotalScore() - data.GetTotalDistance(), 29, 31);
        Assert.Contains("lb_coins \"3\"", host.Show());

        host.Execute("key LeftArrow");
        Assert.Equal(-1, player.curTrack);
        host.Execute("wait 0.3");
        // LeftArrow sets the track to -1 at once, and 0.3 s later the player is at x -2.5.
        Assert.Equal(-2.5f, player.cachedTr.position.x);
        host.Execute("key RightArrow");
        Play.Until(host, () => player.cachedTr.position.z > 60);
        // Back in the middle lane the player passes z 60 still at 5 hp.
        Assert.Equal(5, player.hp);
        Assert.Contains("lb_hp \"5\"", host.Show());
        Assert.True(Play.Logged("Piece enter 1"));

        float z = player.cachedTr.position.z;
        Piece[] pieces = GameObject.Find("Stage").GetComponentsInChildren<Piece>();
        // Every laid piece ends less than 20 behind the player, and at least one reaches 100
        // ahead.
        Assert.All(pieces, p => Assert.True(p.endPos.z > z - 20));
        Assert.True(pieces.Max(p => p.endPos.z) >= z + 100);
        Assert.Contains(pieces, p => p.data.view == "piece/road02" && p.startPos.z == 40);

        Play.Until(host, () => player.hp == 0);
        Assert.Contains("btn_giveup", host.Show());
        // At 0 hp time is stopped and btn_giveup is offered.
        Assert.Equal(0, Time.timeScale);
        host.Execute("click btn_giveup");
        Assert.False(SingletonWindow<HUDWindow>.Instance.IsOpened);
        Assert.True(SingletonWindow<KupaoResultWindow>.Instance.IsOpened);
    }

    [Fact]
    public void StartItemsInStockAndTheBlessingAreUsedAtTheStartAndScaleScoreAndCoinsWhenBuyingTheRestIsDeclined()
    {
        GameHost host = Play.ToShop();
        GameData.AddItem(101, 1);
        // Item 101 is in stock and toggled on; 103 is toggled on without stock.
        host.Execute("click ShopItem(Clone)/BTN_Open#1");
        host.Execute("click ShopItem(Clone)/BTN_Open#3");
        GameData.globalData.bless_infinite = 18001;
        host.Execute("click btn_start");
        // Declining the purchase still starts the run, using only the items in stock.
        host.Execute("click MessageBox/AnchorCenter/btn_cancel");
        host.Execute("wait 1.7");
        Player player = Player.Instance;
        KupaoData data = Singleton<KupaoData>.Instance;
        Assert.Equal(100, GameData.diamond);
        Assert.Equal(0, GameData.GetItemNum(103));
        Assert.Equal(0, GameData.GetItemNum(101));
        Assert.True(player.HasBuffs(Buff.Types.ScoreAdd));
        Assert.True(player.HasBuffs(Buff.Types.GoldCoinAdd));
        // The blessing is consumed at the start and reset to 0.
        Assert.Equal(0, GameData.globalData.bless_infinite);
        Assert.False(ItemDef.Use(101));

        host.Execute("wait 1");
        Assert.Equal(6, data.GetTotalCoins());
        // Both counts are doubled compared with the plain run: 6 coins instead of 3, and the score
        // exceeds twice the distance by 58 to 62 instead of 29 to 31.
        Assert.InRange(data.GetTotalScore() - 2 * data.GetTotalDistance(), 58, 62);
    }

    [Fact]
    public void NewPlayersLoginRunsTheFirstDungeonInTaskModeWhereMagnetsAndKillsEarnAllThreeStars()
    {
        GameHost host = Play.ToLogin();
        host.Execute("click btn_Login");
        Assert.Equal("GameState_Kupao", Singleton<GameStateMgr>.Instance.CurrentStateName);
        // A new player's login goes straight into task mode on dungeon 1001001.
        Assert.True(Module<KupaoModeMgr>.Instance.taskMode);
        Assert.Equal(1001001, Module<KupaoModeMgr>.Instance.To<KupaoModeTask>().dungeonData.id);
        Assert.True(Play.Logged("DCLevels.begin 1001001"));
        host.Execute("wait 0.6");
        KupaoData data = Singleton<KupaoData>.Instance;
        Assert.Equal(2, data.GetTotalCoins());
        Assert.InRange(data.GetTotalScore() - data.GetTotalDistance(), 19, 21);

        Play.NewbieRun(host);
        Assert.Equal(3, data.numKillMonsters);
        Assert.Equal(12, data.GetTotalCoins());
        // Play.NewbieRun ends with 3 kills, 12 coins and all 3 stars.
        Assert.Equal(3, SingletonWindow<LevelResultWindow>.Instance.CurDungeonStar);
    }

    [Fact]
    public void BuffsKeepToTheirOverlapFlagsAndLateBuffsStartNextFrame()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        player.AddBuff(12001);
        player.AddBuff(12001);
        // After 12001 is added twice in the same frame, Damage returns false and no shield is up.
        Assert.False(Item.Damage(-3));
        Assert.False(player.hasShield);
        host.Execute("frames 1");
        Assert.False(player.HasBuffs(Buff.Types.Shield));
        Assert.True(Item.Damage(-3));
        // One frame later no Shield buff remains, and a 3-point hit takes hp to 7.
        Assert.Equal(7, player.hp);

        player.AddBuff(42001);
        player.AddBuff(42001);
        host.Execute("frames 5");
        Assert.True(player.HasBuffs(Buff.Types.SettlementScoreAdd));
        host.Execute("frames 5");
        // 42001 added twice is present after 5 frames and gone after 10.
        Assert.False(player.HasBuffs(Buff.Types.SettlementScoreAdd));

        player.AddLateBuff(16001);
        Assert.False(player.HasBuffs(Buff.Types.God));
        host.Execute("frames 1");
        // AddLateBuff applies only on the next frame, and God then makes Damage return false.
        Assert.True(player.HasBuffs(Buff.Types.God));
        Assert.False(Item.Damage(-3));
        player.AddBuff(Buff.Types.Accel, 1);
        // Accel level 1 sets speedRatio2 to 1.3.
        Assert.Equal(1.3f, player.speedRatio2);
    }

    [Fact]
    public void LanesStayOnTheThreeAndOnlyASwipeOver20PixelsTurns()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        host.Execute("key LeftArrow");
        host.Execute("key LeftArrow");
        // A second LeftArrow leaves the track at -1.
        Assert.Equal(-1, player.curTrack);
        host.Execute("drag drag 15");
        // A 15-pixel swipe does not turn.
        Assert.Equal(-1, player.curTrack);
        host.Execute("drag drag 40");
        host.Execute("drag drag 40");
        host.Execute("drag drag 40");
        // Three 40-pixel swipes from -1 end on track 1.
        Assert.Equal(1, player.curTrack);
    }

    [Fact]
    public void HpZeroPausesTheRunAndRevivesByAdOrByAPaidPurchaseOnly()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        Item.Damage(-10);
        float z = player.cachedTr.position.z;
        host.Execute("wait 0.5");
        // With hp at zero the player does not move forward.
        Assert.Equal(z, player.cachedTr.position.z);
        host.Execute("click btn_free");
        Assert.Equal(10, player.hp);
        Assert.Equal(1, Time.timeScale);
        // The free revive restores 10 hp and time scale 1 and closes the revive panel.
        Assert.DoesNotContain("revive", host.Show());

        Item.Damage(-10);
        Assert.Contains("btn_free", host.Show());
        host.Execute("click btn_buy");
        Assert.Contains("支付未完成", host.Show());
        host.Execute("click btn_ok");
        // An unpaid answer leaves hp at 0 with give-up still offered.
        Assert.Equal(0, player.hp);
        Assert.Contains("btn_giveup", host.Show());
        PluginResponse.Instance.PurchaseSuc("40060801#1");
        Assert.Equal(10, player.hp);
        host.Execute("wait 0.5");
        // The later paid answer with its #1 suffix restores 10 hp, and the run moves forward
        // again.
        Assert.True(player.cachedTr.position.z > z + 5);
    }
}
