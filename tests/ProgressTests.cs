/*
 * Walks through the progression screens: buying heroes with diamonds or a bundle, the born window
 * and sharing, chests and their speed-up, star and endless-score rewards, the daily sign gift,
 * hero and king skill upgrades, prop strengthening, counsellors, the dungeon map and daily tasks.
 * Store purchases are completed by calling PluginResponse.Instance.PurchaseSuc with a product
 * code, and prices and rewards are checked through the resulting diamond, gold and level values.
 */
using System.IO;
using Android;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void CreateHeroPaysAfterConfirmShowsItBornAndShortOffersTheBundleWhosePurchaseFinishesIt()
    {
        GameHost host = Play.ToMain();
        GameData.diamond = 300;
        // With 300 diamonds, hero 10002 costs 200 after the confirm box, and the new hero opens
        // the born window in place of the hero list.
        host.Execute("click BTN-heroset");
        // 关羽 is bought (get_way 1).
        host.Execute("click Hero_10002/btn_get");
        Assert.Contains("确定花费200", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.Equal(100, GameData.diamond);
        Assert.Equal(1, GameData.GetPlayerLevel(10002));
        Assert.Equal(10002, GameData.globalData.heroId2);
        Assert.True(Play.Opened<BornWindow>());
        Assert.False(Play.Opened<HeroSetWindow>());

        host.Execute("wait 2");
        host.Execute("click BornWindow/AnchorTR/btn_close");
        host.Execute("click BTN-heroset");
        // With 100 diamonds left, hero 10003 cannot be paid for, so the box offers the bundle and
        // the purchase goes to the phone layer.
        host.Execute("click Hero_10003/btn_get");
        Assert.Contains("超值礼包", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.Contains("onPurchase", string.Join("\n", PhoneActivity.Calls));
        // Nothing is granted until the store reports success; product 40060501 then creates the
        // hero, diamonds end at 0 and the born window opens.
        Assert.Equal(0, GameData.GetPlayerLevel(10003));
        PluginResponse.Instance.PurchaseSuc("40060501");
        Assert.Equal(0, GameData.diamond);
        Assert.Equal(1, GameData.GetPlayerLevel(10003));
        Assert.True(Play.Opened<BornWindow>());
    }

    /// <summary>
    /// True when an active child of roles has the id anywhere in its name, so 10002 matches any
    /// name containing it.
    /// </summary>
    static bool Shown(int heroId)
    {
        Transform roles = GameObject.Find("roles").transform;
        for (int i = 0; i < roles.childCount; ++i)
        {
            if (roles.GetChild(i).gameObject.activeSelf && roles.GetChild(i).name.Contains(heroId.ToString()))
                return true;
        }
        return false;
    }

    [Fact]
    public void BornWindowShowsNewHeroesInTurnAndShareWritesTheScreenshotAndRewardsOnceADay()
    {
        GameHost host = Play.ToMain();
        // Two heroes created at once are shown in turn: 10002 first, then 10003 after the window
        // is closed.
        GameData.SucceedCreatePlayer(10002);
        GameData.SucceedCreatePlayer(10003);
        host.Execute("wait 2");
        Assert.True(Shown(10002));
        host.Execute("click BornWindow/AnchorTR/btn_close");
        host.Execute("wait 2");
        Assert.True(Shown(10003));
        Assert.False(Shown(10002));

        string shot = Application.persistentDataPath + "/Screenshot.png";
        // Deleting the file first makes the existence check prove that the share wrote a fresh
        // screenshot.
        File.Delete(shot);
        Assert.Contains("lb_share", host.Show());
        host.Execute("click btn_shareWX");
        host.Execute("frames 2");
        Assert.True(File.Exists(shot));
        Assert.Contains(PhoneActivity.Calls, c => c.StartsWith("OnWechatShare"));
        // The first share of the day raises diamonds to 120 and hides the share label; the QQ
        // share after it is still sent but leaves diamonds at 120.
        Assert.Equal(120, GameData.diamond);
        Assert.DoesNotContain("lb_share", host.Show());
        host.Execute("click btn_shareQQ");
        host.Execute("frames 2");
        Assert.Contains(PhoneActivity.Calls, c => c.StartsWith("OnQQShare"));
        Assert.Equal(120, GameData.diamond);
        host.Execute("click BornWindow/AnchorTR/btn_close");
        Assert.False(Play.Opened<BornWindow>());
        Assert.True(Play.Opened<MainWindow>());
    }

    /// <summary>
    /// Clearing dungeon 1001002 unlocks chests; the random chest's id sets its unlock time, 1800
    /// seconds for chest 1001 and 3600 for any other.
    /// </summary>
    static GameHost ToChest(out int openTime)
    {
        GameHost host = Play.ToMain();
        GameData.SetDungeonStar(1001002, 1, 0, 0);
        GameData.AddRandomChest();
        openTime = GameData.GetAllChest()[0].id == 1001 ? 1800 : 3600;
        host.Execute("wait 60");
        host.Execute("click BTN-Chest");
        return host;
    }

    [Fact]
    public void ChestUnlocksOnFirstTapCountsDownAndSpeedsUpForDiamondsOrOffersTheShop()
    {
        GameHost host = ToChest(out int openTime);
        Assert.True(Play.Opened<BoxWindow>());
        Assert.Contains("lock", host.Show());
        // The first tap starts the unlock: a timestamp is stored and the label counts down from
        // openTime, within two seconds of it after the wait.
        host.Execute("click BoxWindow/AnchorCenter/btn_sure");
        host.Execute("wait 1.1");
        Assert.NotEqual(0, GameData.globalData.chestOpenTimeStamp);
        Assert.InRange(System.TimeSpan.Parse(Play.Label(host, "BoxWindow/AnchorCenter/time")).TotalSeconds, openTime - 2, openTime);

        // Speeding up with no diamonds leads from the confirm box to the shop and keeps the chest.
        GameData.diamond = 0;
        host.Execute("click BoxWindow/AnchorCenter/btn_sure");
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.True(Play.Opened<ShopWindow>());
        Assert.Single(GameData.GetAllChest());

        // With 100 diamonds the speed-up costs 15 for a 1800-second chest or 30 for a 3600-second
        // one, empties the chest list and opens the reward window.
        GameData.diamond = 100;
        host.Execute("click BoxWindow/AnchorCenter/btn_sure");
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.Equal(openTime == 1800 ? 85 : 70, GameData.diamond);
        Assert.Empty(GameData.GetAllChest());
        Assert.True(Play.Opened<BoxOpenWindow>());
    }

    [Fact]
    public void BoxOpenGrantsAndReportsItsItemsThenOffersTheNextInfiniteReward()
    {
        GameHost host = ToChest(out _);
        // The expected gold is the second entry of the chest's reward list in its config.
        int gold = ConfigChestDataMgr.Get(GameData.GetAllChest()[0].id).rewards[1];
        // A timestamp of 1 puts the unlock start far in the past, so the chest is ready when the
        // window refreshes.
        GameData.globalData.chestOpenTimeStamp = 1;
        host.Execute("wait 1.1");
        host.Execute("click BoxWindow/AnchorCenter/btn_sure");
        Assert.Equal(0, GameData.globalData.chestOpenTimeStamp);
        // Gold arrives after a delay: still 2000 right after the tap, 2000 plus the reward two
        // seconds later, with a DCItem log line.
        Assert.Equal(2000, GameData.gold);
        host.Execute("wait 2.1");
        Assert.Equal(2000 + gold, GameData.gold);
        Assert.Contains("name \"金币\"", host.Show());
        Assert.True(Play.Logged("DCItem.get 2 金币 " + gold + " 主界面开启宝箱奖励"));

        host.Execute("click BoxWindow/AnchorCenter/btn_close");
        // A high score of 1500 reaches the first endless reward tier, worth 500 gold, granted from
        // the open window's button.
        GameData.resultData.LastKuapoHighScore = 1500;
        host.Execute("click BoxOpenWindow/AnchorCenter/btn_sure");
        Assert.Equal(1, GameData.resultData.CurInfiniteRewardLv);
        host.Execute("wait 2.1");
        Assert.Equal(2500 + gold, GameData.gold);
        Assert.True(Play.Logged("无尽得分成就奖励"));
        host.Execute("click BoxOpenWindow/AnchorCenter/btn_sure");
        Assert.False(Play.Opened<BoxOpenWindow>());
    }

    [Fact]
    public void StarRewardsBrowseTiersAndClaimTheNextOnlyWhenTheStarsSuffice()
    {
        GameHost host = Play.ToMain();
        host.Execute("click btn_map");
        host.Execute("click btn_star");
        // With no stars, the first tier of 3 stars shows Btn_hasget and no Btn_sure.
        Assert.Contains("lb_star \"0/3\"", host.Show());
        Assert.Contains("Btn_hasget", host.Show());
        Assert.DoesNotContain("Btn_sure", host.Show());
        host.Execute("click btn_reback");

        // Three stars on dungeon 1001001 meet the first tier: claiming raises diamonds to 150 and
        // gold to 4000 and moves on to the 6-star tier.
        GameData.SetDungeonStar(1001001, 1, 1, 1);
        host.Execute("click btn_star");
        host.Execute("click Btn_sure");
        Assert.Equal(150, GameData.diamond);
        Assert.Equal(4000, GameData.gold);
        Assert.Equal(1, GameData.dungeonData.Cur_StarReward_Lv);
        Assert.Contains("lb_star \"3/6\"", host.Show());
        Assert.DoesNotContain("Btn_sure", host.Show());
        // The arrows browse tiers in steps of 3 stars, and the claimed tier offers no claim button
        // again.
        host.Execute("click btn_right");
        Assert.Contains("lb_star \"3/9\"", host.Show());
        host.Execute("click btn_left");
        host.Execute("click btn_left");
        Assert.Contains("lb_star \"3/3\"", host.Show());
        Assert.DoesNotContain("Btn_sure", host.Show());
        host.Execute("click btn_reback");
        host.Execute("click btn_star");
        Assert.Contains("name \"双倍积分\"", host.Show());
    }

    [Fact]
    public void TimeSyncAnswerOpensTheSignGiftButNotOverTheMonthCard()
    {
        GameHost host = Play.ToMain();
        // The month card opens from the shop button, and while it is open a sync answer does not
        // open the sign gift.
        host.Execute("click BTN-Shop");
        Assert.True(Play.Opened<MonthCardWindow>());
        host.Execute("click BTN-Sign");
        Play.Until(host, () => Clock.Instance.IsTimeSynchronized());
        host.Execute("frames 1");
        Assert.False(Play.Opened<NewSignGiftWindow>());

        SingletonWindow<MonthCardWindow>.Instance.Close();
        // With the month card closed, a sync shows the busy window until the answer arrives and
        // the sign gift opens.
        Clock.Instance.SyncServerTime();
        Assert.True(Play.Opened<BusyWindow>());
        Play.Until(host, () => Play.Opened<NewSignGiftWindow>());
        Assert.False(Play.Opened<BusyWindow>());
    }

    [Fact]
    public void SignGiftGivesTheDaysRewardOnceADayAndAHeroOnItsDay()
    {
        GameHost host = Play.ToMain();
        Clock.Instance.SetGameTime((int)Clock.Instance.ClientSeconds);
        host.Execute("click BTN-Sign");
        // Day 1 pays 500 gold; after claiming, the get button is gone and the label moves on to
        // day 2.
        Assert.Contains("lb_reward \"金币 x500\"", host.Show());
        host.Execute("click NewSignGiftWindow/AnchorCenter/btn_get");
        Assert.Equal(2500, GameData.gold);
        Assert.True(Play.Opened<RewardWindow>());
        Assert.DoesNotContain("btn_get", host.Show());
        Assert.Contains("lb_day \"2\"", host.Show());

        // Setting day 3 and moving the claim timestamp back one day, 86400 seconds, makes a gift
        // due again; day 3 gives hero 10003, which opens the born window in place of the gift
        // window.
        GameData.signData.Login_Reward_Day = 3;
        GameData.signData.Login_Reward_TimeStamp -= 86400;
        SingletonWindow<NewSignGiftWindow>.Instance.Close();
        host.Execute("click BTN-Sign");
        Assert.Contains("lb_reward \"赵云 x1\"", host.Show());
        host.Execute("click NewSignGiftWindow/AnchorCenter/btn_get");
        Assert.Equal(1, GameData.GetPlayerLevel(10003));
        Assert.True(Play.Opened<BornWindow>());
        Assert.False(Play.Opened<NewSignGiftWindow>());
    }

    [Fact]
    public void HeroLevelUpCountsTheBarsFromTheOldLevelToTheNewThenOkCloses()
    {
        GameHost host = Play.ToMain();
        // One item 106 and 500 gold pay for one level-up: gold falls from 2000 to 1500 and hero
        // 10001 reaches level 2.
        GameData.AddItem(106, 1);
        host.Execute("click offset/hero");
        host.Execute("wait 0.5");
        Assert.Contains("lb_attack \"100\"", host.Show());
        host.Execute("click btn_levelup");
        Assert.Equal(1500, GameData.gold);
        Assert.Equal(2, GameData.GetPlayerLevel(10001));
        // Six frames into the animation, the attack label is between the old 100 and the new 130.
        host.Execute("frames 6");
        int attack = int.Parse(Play.Label(host, "levelup/attack/cur"));
        Assert.InRange(attack, 101, 129);
        // Tapping the mask does not close the window; a second later the bars show the final 130
        // and level 2.
        host.Execute("click levelup/mask");
        Assert.True(Play.Opened<LevelupWindow>());
        host.Execute("wait 1");
        string show = host.Show();
        Assert.Contains("cur \"130\"", show);
        Assert.Contains("curSlider =1", show);
        Assert.Contains("lb_lv \"2级\"", show);
        host.Execute("click BtnOk");
        Assert.False(Play.Opened<LevelupWindow>());
        Assert.Contains("lb_attack \"130\"", host.Show());

        // Without item 106 the level-up offers a purchase; product 40060106 completes it, to level
        // 3 with 3 items left and gold at 500.
        host.Execute("click btn_levelup");
        Assert.Contains("道具不足", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        PluginResponse.Instance.PurchaseSuc("40060106");
        Assert.Equal(3, GameData.GetPlayerLevel(10001));
        Assert.Equal(3, GameData.GetItemNum(106));
        Assert.Equal(500, GameData.gold);
        Assert.True(Play.Opened<LevelupWindow>());
    }

    [Fact]
    public void MapShowsTheUnlockedDungeonsAndPlayingSpendsStaminaInTaskModeOrOffersStamina()
    {
        GameHost host = Play.ToMain();
        GameData.SetDungeonStar(1001001, 1, 0, 0);
        // One star on the first dungeon shows the second but not the third.
        host.Execute("click btn_map");
        Assert.DoesNotContain("Dungeon_1001003", host.Show());
        host.Execute("click Dungeon_1001002");
        Assert.Contains("lb_name \"第二关\"", host.Show());

        // With 3 stamina a run is refused by a box offering an ad; with 30 it costs 5 and starts
        // the run in task mode.
        GameData.globalData.tili = 3;
        host.Execute("click btn_play");
        Assert.Contains("btn_ads", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_close");
        GameData.globalData.tili = 30;
        host.Execute("click btn_play");
        Assert.Equal(25, GameData.globalData.tili);
        Assert.Equal("GameState_Kupao", Singleton<GameStateMgr>.Instance.CurrentStateName);
        Assert.True(Module<KupaoModeMgr>.Instance.taskMode);
    }

    [Fact]
    public void KingSkillsSpendTheExperiencePoolAndStrengtheningStopsAtMax()
    {
        GameHost host = Play.ToMain();
        // Of the three level-up clicks, two take effect, one level on each skill, spending 200 of
        // the 250 experience pool.
        GameData.kingData.king_exp_pool = 250;
        host.Execute("click junzhu");
        host.Execute("click skill1/btn_levelup");
        host.Execute("click skill1/btn_levelup");
        host.Execute("click skill2/btn_levelup");
        Assert.Equal(1, GameData.kingData.king_skill1_lv);
        Assert.Equal(1, GameData.kingData.king_skill2_lv);
        Assert.Equal(50, GameData.kingData.king_exp_pool);

        GameData.gold = 3000;
        host.Execute("click items");
        // Three strengthenings of prop 101 spend all 3000 gold and reach the top level, where its
        // button is removed.
        for (int i = 0; i < 3; ++i)
            host.Execute("click Prop_101/btn_strengthen");
        Assert.Equal(3, GameData.GetPropStrengthenLv(101));
        Assert.Equal(0, GameData.gold);
        Assert.DoesNotContain("Prop_101/btn_strengthen", host.Show());
        // With no gold, prop 102 offers a bundle; product 40060502 strengthens it to level 1 and
        // leaves 9500 gold.
        host.Execute("click Prop_102/btn_strengthen");
        Assert.Contains("超值礼包", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        PluginResponse.Instance.PurchaseSuc("40060502");
        Assert.Equal(1, GameData.GetPropStrengthenLv(102));
        Assert.Equal(9500, GameData.gold);
    }

    [Fact]
    public void CounsellorsAreBoughtAndLevelledAndTheirShareIsRewarded()
    {
        GameHost host = Play.ToMain();
        host.Execute("click junshi");
        // Buying counsellors 2 and 1 leaves 50 diamonds; levelling counsellor 1 then offers the
        // bundle, whose purchase brings it to level 2 with 6000 gold.
        host.Execute("click Counsellor_2/btn_buy");
        host.Execute("click Counsellor_1/btn_buy");
        Assert.Equal(1, GameData.GetCounsellorLv(2));
        Assert.Equal(1, GameData.GetCounsellorLv(1));
        Assert.Equal(50, GameData.diamond);
        host.Execute("click Counsellor_1/btn_buy");
        Assert.Contains("超值礼包", host.Show());
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        PluginResponse.Instance.PurchaseSuc("40060502");
        Assert.Equal(2, GameData.GetCounsellorLv(1));
        Assert.Equal(6000, GameData.gold);

        // The share button raises diamonds from 50 to 70.
        host.Execute("click btn_share");
        Assert.Equal(70, GameData.diamond);
    }

    [Fact]
    public void DailyTasksCountTheRunsGiveTheirRewardOnceAndRenewOnANewDay()
    {
        GameHost host = Play.ToLogin();
        host.Execute("click btn_Login");
        // The newbie run after sign-in is what fills the first daily task to 3/3.
        Play.NewbieRun(host);
        Play.Until(host, Play.Opened<GuideWindow>);
        host.Execute("click btn_guide");
        host.Execute("click btn_ok");
        host.Execute("click BTN_Back");
        host.Execute("wait 1.1");
        host.Execute("click BTN-Switch");
        host.Execute("click BTN-Task");
        Assert.Contains("progress \"3/3\"", host.Show());
        int gold = GameData.gold;
        // Claiming adds 200 gold once; the task then shows done and no get button.
        host.Execute("click Task_1/btn_get");
        Assert.Equal(gold + 200, GameData.gold);
        Assert.DoesNotContain("btn_get", host.Show());
        Assert.Contains("done", host.Show());

        // Moving the task timestamp back a day and letting a second pass resets the kill count and
        // clears the claimed list.
        GameData.globalData.taskTimestamp -= 86400;
        host.Execute("wait 1.1");
        Assert.Equal(0, GameData.GetTaskNum(GameData.TaskType.TotalKillMonster, 0));
        Assert.Empty(GameData.globalData.taskRewarded);
    }
}
