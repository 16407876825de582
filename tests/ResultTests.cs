/*
 * Drives dungeon and infinite-run results through the host as a player would, then checks gold,
 * score, stars, rewards and the buttons each result window offers. EndDungeon writes distance,
 * coins and kills straight into the shared KupaoData singleton and moves the player to z 290, then
 * waits for the level result. PlayFirstDungeon enters the first dungeon from the menu. RunInfinite
 * plays an infinite run with one monster killed and then empties hp. The tests read global
 * GameData and singletons, so each one boots its own host through Play, and the order of clicks
 * and waits inside a test matters.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
    /// <summary>The run reaches the dungeon's end with these objectives met, and stops there.</summary>
    static void EndDungeon(GameHost host, int metres, int coins, int kills)
    {
        // The counters are set directly rather than earned in play, so the expected score and
        // coins follow from these arguments plus whatever the run had already collected.
        KupaoData data = Singleton<KupaoData>.Instance;
        data.AddDistance(metres);
        data.AddCoins(coins);
        data.numKillMonsters = kills;
        // Play.Until steps at most 60 frames here and fails the test if LevelResultWindow has not
        // opened by then.
        Player.Instance.cachedTr.position = new Vector3(0, 0, 290);
        Play.Until(host, Play.Opened<LevelResultWindow>, 60);
    }

    /// <summary>From the menu, the map's first dungeon.</summary>
    static void PlayFirstDungeon(GameHost host)
    {
        // Controls are clicked by name or path, and the half-second waits let each window open
        // before the next click reaches it.
        host.Execute("click btn_map");
        host.Execute("wait 0.5");
        host.Execute("click Dungeon_1001001");
        host.Execute("click btn_play");
        host.Execute("wait 0.5");
    }

    [Fact]
    public void DungeonPassCountsUpCreditsBonusGoldOnceGrantsTheGuidesHeroSavesStarsAndLeadsToTheNextDungeon()
    {
        GameHost host = Play.ToLogin();
        host.Execute("click btn_Login");
        // These king skill levels and the buff are the setup under which the assertions below
        // expect a 10% raise on score and a 15% raise on gold.
        GameData.kingData.king_skill1_lv = 1;
        GameData.kingData.king_skill2_lv = 2;
        Player.Instance.AddBuff(43001);
        // Gold is read before the run ends so that the check measures only what the result
        // credits.
        int gold = GameData.gold;
        EndDungeon(host, 300, 30, 0);
        Assert.False(Play.Opened<HUDWindow>());
        KupaoData data = Singleton<KupaoData>.Instance;
        // Expected score is the total raised by 10% and truncated; for example, 1234 becomes
        // (int)1357.4 = 1357.
        int score = (int)(data.GetTotalScore() * (100 + 10f) / 100);
        // Expected gold adds GetEndGold of that score to the coins collected, raises the sum by
        // 15% and truncates; 100 end gold plus 30 coins gives (int)149.5 = 149.
        int endGold = (int)((SingletonWindow<LevelResultWindow>.Instance.GetEndGold(score) + data.GetTotalCoins()) * (100 + 15f) / 100);
        // The gold is already credited once the window opens, before the count-up animation has
        // finished.
        Assert.Equal(gold + endGold, GameData.gold);

        host.Execute("wait 1.4");
        // After 1.4 s the score label is still counting up, so it must lie between 1 and one less
        // than the final score.
        Assert.InRange(int.Parse(Play.Label(host, "ResultPanel/lb_score")), 1, score - 1);
        host.Execute("wait 2");
        Assert.Equal(score.ToString(), Play.Label(host, "ResultPanel/lb_score"));
        Assert.Equal(endGold.ToString(), Play.Label(host, "ResultPanel/lb_gold"));
        Assert.Equal("+15%", Play.Label(host, "ResultPanel/lb_gold_add"));
        Assert.Contains("firstpass", host.Show());
        Assert.Single(GameData.GetAllChest());
        // A first pass has shown its marker and granted exactly one chest, but no dungeon data is
        // saved yet.
        Assert.Null(GameData.GetDungeonData(1001001));

        host.Execute("wait 5.5");
        Assert.DoesNotContain("BoxPanel", host.Show());
        // The guide button grants hero 10002 at level 1.
        host.Execute("click btn_guide");
        Assert.Equal(1, GameData.GetPlayerLevel(10002));
        host.Execute("click btn_ok");
        // Stars are saved only after btn_ok, with the flags 1, 1, 0 for this pass.
        DungeonSubData stars = GameData.GetDungeonData(1001001);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { stars.dung_st1, stars.dung_st2, stars.dung_st3 });
        string show = host.Show();
        Assert.Contains("star_2", show);
        Assert.DoesNotContain("star_3", show);
        Assert.Contains("BTN_Back", show);
        // On this pass the result offers BTN_Back but not BTN_Restart.
        Assert.DoesNotContain("BTN_Restart", show);

        host.Execute("click BTN_Strong");
        Assert.True(Play.Opened<MapWindow>());
        // BTN_Strong opens the map with the next dungeon's name in the detail panel.
        Assert.Equal("第二关", Play.Label(host, "detail/lb_name"));
        PlayFirstDungeon(host);
        gold = GameData.gold;
        EndDungeon(host, 300, 0, 0);
        // With no coins, this replay earns a single star.
        Assert.Equal(1, SingletonWindow<LevelResultWindow>.Instance.CurDungeonStar);
        host.Execute("wait 9");
        // The saved total is still 2 after a one-star replay, so a weaker result does not lower
        // it.
        Assert.Equal(2, GameData.GetDungeonTotalStar(1001001));
        host.Execute("click BTN_Restart");
        Assert.DoesNotContain("BTN_Restart", host.Show());
        // Gold read before this run rises by twice the shown gold: once when the result opened and
        // once more on this click, after which BTN_Restart is hidden.
        Assert.Equal(gold + 2 * int.Parse(Play.Label(host, "ResultPanel/lb_gold")), GameData.gold);
        host.Execute("click BTN_Back");
        Assert.Equal("GameState_Main", Singleton<GameStateMgr>.Instance.CurrentStateName);
        // BTN_Back returns to the main state with the map closed.
        Assert.False(Play.Opened<MapWindow>());
    }

    [Fact]
    public void MissingObjectiveZeroFailsAndTheFailPanelsWaysLeadToTheMenusWindows()
    {
        // The two arrays are parallel: clicking ways[i] must leave opened[i] true.
        string[] ways = { "btn_hero", "btn_junzhu", "btn_counsellor", "btn_strengthen" };
        System.Func<bool>[] opened = { Play.Opened<HeroCardWindow>, Play.Opened<KingWindow>, Play.Opened<CounsellorWindow>, Play.Opened<StrengthenWindow> };
        GameHost host = Play.ToMain();
        for (int i = 0; i < ways.Length; i++)
        {
            PlayFirstDungeon(host);
            int gold = GameData.gold;
            // Zero metres with one kill leaves task_1 unmet, so the run earns zero stars and the
            // fail panel is shown.
            EndDungeon(host, 0, 30, 1);
            host.Execute("wait 1.5");
            Assert.Equal(0, SingletonWindow<LevelResultWindow>.Instance.CurDungeonStar);
            Assert.Contains("title_fail", host.Show());
            // The fail panel shows exactly the gold credited since this run started.
            Assert.Equal((GameData.gold - gold).ToString(), Play.Label(host, "FailPanel/lb_gold"));
            Assert.NotNull(host.FindActive("task_2/ok", out _));
            Assert.Null(host.FindActive("task_1/ok", out _));
            Assert.Equal("再次挑战", Play.Label(host, "BTN_Strong/Label"));
            host.Execute("click " + ways[i]);
            host.Execute("wait 1");
            Assert.Equal("GameState_Main", Singleton<GameStateMgr>.Instance.CurrentStateName);
            Assert.True(opened[i]());
            // A failed run saves no dungeon data.
            Assert.Null(GameData.GetDungeonData(1001001));
        }
    }

    /// <summary>
    /// Enters the shop and a run on the given host, adds buff 31001, lays a monster with
    /// CombatTests.Lay and attacks it until it is inactive, then adds the given distance and 40
    /// coins and deals 10 damage so the run stops for the give-up.
    /// </summary>
    static KupaoData RunInfinite(GameHost host, int metres)
    {
        Play.ToRun(Play.ToShop(host));
        Player.Instance.AddBuff(31001);
        MonsterAi monster = CombatTests.Lay(host, 40);
        CombatTests.Attack(host, monster.GetComponent<Item>());
        Play.Until(host, () => !monster.gameObject.activeSelf);
        KupaoData data = Singleton<KupaoData>.Instance;
        data.AddDistance(metres);
        data.AddCoins(40);
        Item.Damage(-10);
        return data;
    }

    [Fact]
    public void InfiniteResultCreditsCoinsCountsKillsKeepsTheHighScoreDoublesGoldOnceRewardsShareOnceADayAndReturns()
    {
        GameHost host = Play.ToMain();
        // King skill level 2 is the setup under which the result is expected to raise coins by
        // 10%; for example, 43 coins give (int)47.3 = 47.
        GameData.kingData.king_skill1_lv = 2;
        KupaoData data = RunInfinite(host, 1000);
        int gold = GameData.gold;
        host.Execute("click btn_giveup");
        int score = data.GetTotalScore();
        int endGold = (int)(data.GetTotalCoins() * 110f / 100);
        Assert.Equal(gold + endGold, GameData.gold);
        // The kill from RunInfinite is counted once in the total-kill task.
        Assert.Equal(1, GameData.GetTaskNum(GameData.TaskType.TotalKillMonster, 0));
        Assert.Equal(score.ToString(), Play.Label(host, "lb_score"));
        Assert.Equal(score, GameData.resultData.LastKuapoHighScore);
        // The new high score is saved with a timestamp from today, and new_record is shown.
        Assert.Equal(0, GameMgr.DiffDay(GameData.resultData.KuapoHighScoreTimestamp));
        Assert.Contains("new_record", host.Show());
        Assert.Equal(1, GameData.resultData.CurInfiniteRewardLv);
        Assert.True(Play.Opened<BoxOpenWindow>());
        host.Execute("click btn_double");
        // btn_double credits the end gold a second time and then hides itself.
        Assert.Equal(gold + 2 * endGold, GameData.gold);
        Assert.DoesNotContain("btn_double", host.Show());

        int diamond = GameData.diamond;
        host.Execute("click KupaoResultWindow/AnchorCenter/btn_share");
        host.Execute("click RewardWindow/AnchorCenter/btn_ok");
        host.Execute("click KupaoResultWindow/AnchorCenter/btn_share");
        Assert.Equal(diamond + 20, GameData.diamond);
        // Two shares reach the phone, but only 20 diamonds are added.
        Assert.Equal(2, Android.PhoneActivity.Calls.FindAll(c => c.StartsWith("OnWechatShare")).Count);
        host.Execute("click btn_back");
        Assert.Equal("GameState_Main", Singleton<GameStateMgr>.Instance.CurrentStateName);
        Assert.False(Play.Opened<KupaoShopWindow>());

        // A second run with no distance keeps the earlier high score, shows it in lb_highscore and
        // shows no new_record.
        RunInfinite(host, 0);
        host.Execute("click btn_giveup");
        Assert.Equal(score, GameData.resultData.LastKuapoHighScore);
        Assert.Equal(score.ToString(), Play.Label(host, "lb_highscore"));
        Assert.DoesNotContain("new_record", host.Show());
        host.Execute("click btn_shop");
        Assert.True(Play.Opened<KupaoShopWindow>());
    }

    [Fact]
    public void EndGoldRisesTowards200AndTheCountUpStartsAtATenthOfTheScoresLeadingPowerOfTen()
    {
        GameHost host = Play.ToMain();
        PlayFirstDungeon(host);
        EndDungeon(host, 4000, 0, 0);
        LevelResultWindow wnd = SingletonWindow<LevelResultWindow>.Instance;
        // GetEndGold climbs toward 200 without reaching it: 0 gives 0, 30 gives 1, 5000 gives 100,
        // 15000 gives 150 and 1000000 gives 199.
        Assert.Equal(new[] { 0, 1, 100, 150, 199 }, new[] { wnd.GetEndGold(0), wnd.GetEndGold(30), wnd.GetEndGold(5000), wnd.GetEndGold(15000), wnd.GetEndGold(1000000) });
        Play.Until(host, () => host.FindActive("lb_score", out _) != null, 60);
        // With 4000 m the score's leading power of ten is 1000, so the count-up first shows 100.
        Assert.Equal("100", Play.Label(host, "lb_score"));
    }
}
