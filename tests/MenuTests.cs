/*
 * Drives the main menu through the host's text commands: login and re-entry, sign-in buttons, the
 * top bar, the side drawer, locked features, GM commands, the hero carousel and city animations,
 * the guide and exchange codes. Small helpers resolve paths under the main window, find a city
 * hero by id, read an animator state and send a GM line. Tests assert on host.Show, GameData
 * fields or PhoneActivity.Calls.
 */
using System;
using System.Linq;
using Android;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static GameObject Find(string path)
    {
        // Transform.Find returns null for a missing path, so a wrong path fails here with a null
        // reference.
        return SingletonWindow<MainWindow>.Instance.Wnd.transform.Find(path).gameObject;
    }

    static CityPlayer Hero(int id)
    {
        // Inactive heroes are searched too, and Single throws unless exactly one CityPlayer
        // carries the id.
        return GameObject.Find("roles").GetComponentsInChildren<CityPlayer>(true).Single(p => p.heroId == id);
    }

    static bool State(Component c, string name)
    {
        return c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    /// <summary>
    /// Typing fills the InputGM field and the click sends it, so the GM panel must already be open.
    /// </summary>
    static void Gm(GameHost host, string command)
    {
        host.Execute("type InputGM " + command);
        host.Execute("click BtnSendGM");
    }

    [Fact]
    public void LoginEntersTheMenuWithItsWindowsAndReenteringBuildsThemAnew()
    {
        GameHost host = Play.ToMain();
        GameStateMgr states = Singleton<GameStateMgr>.Instance;
        Assert.Equal("GameState_Main", states.CurrentStateName);
        // One entry so far; re-entering the same state below raises it to 2.
        Assert.Equal(1, GameData.globalData.IntoMainPanelTimes);
        Assert.Contains("Login", PhoneActivity.Calls);
        string show = host.Show();
        Assert.DoesNotContain("btn_Login", show);
        Assert.Contains("btn_kupao", show);
        Assert.Contains("Name \"玩家\"", show);
        MainWindow main = SingletonWindow<MainWindow>.Instance;
        Assert.NotNull(SingletonWindow<ExchangeWindow>.Instance);
        Assert.NotNull(SingletonWindow<GuideWindow>.Instance);

        // Changing to the state already current still rebuilds it: the old main window is
        // destroyed and a new one opened.
        states.ChangeState("GameState_Main");
        host.Execute("frames 1");
        Assert.True(main.Wnd == null);
        Assert.NotSame(main, SingletonWindow<MainWindow>.Instance);
        Assert.True(SingletonWindow<MainWindow>.Instance.IsOpened);
        Assert.Equal(2, GameData.globalData.IntoMainPanelTimes);
        // Only one MainCity root may remain, so re-entry does not stack a second copy of the city.
        Assert.Single(Engine.Roots, r => r.name.StartsWith("MainCity"));
        Assert.Equal(10001, SingletonWindow<MainWindow>.Instance.player.curPlayerId);
    }

    [Fact]
    public void QqAndWeChatSignInOnceWithinTheGuardThenTheNoticeLeadsToTheMenuAndEscapeExits()
    {
        GameHost host = Play.ToLogin();
        GameData.guideData.guide_id = 2;
        // Escape on the login screen quits the game.
        host.Execute("key Escape");
        Assert.True(host.HasQuit);
        Transform login = LoginWindow.Instance.transform;
        // The channel's build shows the sign-in buttons; nothing in the game does.
        login.Find("btn_LoginQQ").gameObject.SetActive(true);
        login.Find("btn_LoginWeiXin").gameObject.SetActive(true);
        host.Execute("click btn_LoginQQ");
        Assert.Contains("lb_note \"Notice\"", host.Show());
        // The notice hides the other sign-in button, so it is shown again by hand for the next
        // clicks.
        Assert.DoesNotContain("btn_LoginWeiXin", host.Show());
        login.Find("btn_LoginWeiXin").gameObject.SetActive(true);
        host.Execute("click btn_LoginWeiXin");
        host.Execute("wait 1.5");
        Assert.False(SingletonWindow<BusyWindow>.Instance.IsOpened);
        host.Execute("click btn_LoginWeiXin");
        // Two WeiXin clicks reach the phone layer only once, so each channel's sign-in call
        // appears exactly once, QQ first.
        Assert.Equal(new[] { "LoginQQ", "LoginWeiXin" }, PhoneActivity.Calls.Where(c => c.StartsWith("LoginQQ") || c.StartsWith("LoginWeiXin")));
        // Confirming the notice is what moves the game from login into the main state.
        host.Execute("click btn_sure");
        Assert.Equal("GameState_Main", Singleton<GameStateMgr>.Instance.CurrentStateName);
        Assert.DoesNotContain("lb_note", host.Show());
    }

    [Fact]
    public void TopBarFollowsGoldAndStaminaAndRegeneratesStaminaWithTheCountdown()
    {
        GameHost host = Play.ToMain();
        host.Execute("click btn_gm");
        Gm(host, "-gold,100");
        // Starting gold is 2000, so adding 100 shows 2100.
        Assert.Contains("num \"2100\"", host.Show());
        // 650 seconds of regeneration leave stamina at 30, which the next assert confirms after
        // spending 2.
        host.Execute("wait 650");
        GameData.globalData.tili -= 2;
        Assert.Equal(28, GameData.globalData.tili);
        // Once stamina is spent the countdown shows the full 300-second interval, 05:00.
        Assert.Contains("countdown \"05:00\"", host.Show());
        // Backdating the last gain by 301 seconds makes one point due at once, so after spending 1
        // to reach 27 the label reads 28.
        GameData.globalData.lastAddTiliTime -= 301;
        GameData.globalData.tili -= 1;
        Assert.Contains("num \"28\"", host.Show());
        // Backdating another interval and letting a second pass adds one more point, 29, and the
        // countdown restarts just under 05:00.
        GameData.globalData.lastAddTiliTime -= 300;
        host.Execute("wait 1.1");
        Assert.Equal(29, GameData.globalData.tili);
        Assert.Contains("countdown \"04:5", host.Show());
        host.Execute("tap 100 100");
        Assert.Contains("ui_dianjitexiao_effect01", host.Show());
    }

    [Fact]
    public void DrawerSlidesBothWaysSignSyncsTimeExchangeNeedsItAndQuitExits()
    {
        GameHost host = Play.ToMain();
        Transform sub = Find("Btns_TL/Down/Sub").transform;
        Transform arrow = Find("Btns_TL/Switch/BTN-Switch/arrow").transform;
        // The first click slides the drawer down 400 units and turns the arrow to 0 degrees; the
        // second reverses both, to 0 and 180.
        host.Execute("click BTN-Switch");
        host.Execute("wait 0.5");
        Assert.Equal(-400f, sub.localPosition.y);
        Assert.Equal(0f, arrow.localEulerAngles.y);
        host.Execute("click BTN-Switch");
        host.Execute("wait 0.5");
        Assert.Equal(0f, sub.localPosition.y);
        Assert.Equal(180f, arrow.localEulerAngles.y);
        // The exchange button is hidden in this build; shown as a build that offers it would.
        Find("Btns_TL/Down/Sub/Grid/BTN-Exchange").SetActive(true);
        host.Execute("click BTN-Exchange");
        // Before the clock is synchronized, the exchange button shows a network message instead of
        // opening the window.
        Assert.Contains("请检查网络连接是否正常", host.Show());
        Assert.False(SingletonWindow<ExchangeWindow>.Instance.IsOpened);
        // The sign button starts the server time sync that the exchange needs.
        host.Execute("click BTN-Sign");
        Play.Until(host, () => Clock.Instance.IsTimeSynchronized());
        host.Execute("click BTN-Exchange");
        Assert.True(SingletonWindow<ExchangeWindow>.Instance.IsOpened);
        host.Execute("click BTN-Quit");
        Assert.True(host.HasQuit);
    }

    [Fact]
    public void ChestAndRankWaitForTheirDungeonsThenRankIsAnsweredAndBadgesFollow()
    {
        GameHost host = Play.ToMain();
        host.Execute("click BTN-Chest");
        // The chest opens after the second dungeon and the rank after the first; before that, each
        // click only shows a message.
        Assert.Contains("通关第二关后开启宝箱", host.Show());
        host.Execute("click Btns_TR/BTN-Rank");
        Assert.Contains("通关第一关后开放", host.Show());
        Assert.False(Find("Btns_TR/BTN-Rank/tanhao").activeSelf);
        // One star on dungeon 1001002 and a high score of 500 unlock both; the rank answer comes
        // later, so the test waits for rank 1.
        GameData.SetDungeonStar(1001002, 1, 0, 0);
        GameData.resultData.LastKuapoHighScore = 500;
        host.Execute("click Btns_TR/BTN-Rank");
        Play.Until(host, () => GameData.globalData.lastRank == 1);
        Assert.Contains("当前排名：1", host.Show());
        // The tanhao marker on the rank button turns on once a rank is known.
        Assert.True(Find("Btns_TR/BTN-Rank/tanhao").activeSelf);
        // Four chests turn on the full marker after just over a second.
        for (int i = 0; i < 4; ++i)
            GameData.AddRandomChest();
        host.Execute("wait 1.1");
        Assert.True(Find("Btns_TR/BTN-Chest/full").activeSelf);
    }

    [Fact]
    public void GmCommandsChangeThePlayersDataAndAnUnknownOneClearsTheInput()
    {
        GameHost host = Play.ToMain();
        Assert.DoesNotContain("BtnSendGM", host.Show());
        host.Execute("click btn_gm");
        // The command takes an item id and a count: item 5 gets 2 and the trailing 7 is not read
        // as an item.
        Gm(host, "-additem,5,2,7");
        Assert.Equal(2, GameData.GetItemNum(5));
        Assert.Equal(0, GameData.GetItemNum(7));
        Gm(host, "-setplayerlevel,10001,3");
        Assert.Equal(3, GameData.GetPlayerLevel(10001));
        Assert.Contains("InputGM <-setplayerlevel,10001,3>", host.Show());
        // An unknown command and a non-numeric argument both clear the input and change nothing;
        // gold stays at its starting 2000.
        Gm(host, "-nosuch,1");
        Assert.Contains("InputGM <>", host.Show());
        Gm(host, "-gold,x");
        Assert.Contains("InputGM <>", host.Show());
        Assert.Equal(2000, GameData.gold);
    }

    [Fact]
    public void ThreeHeroesStandInPlacesASwipeOverTwentyPixelsRotatesThemAndTheRunTakesTheOneInFront()
    {
        GameHost host = Play.ToMain(10002, 10003);
        Assert.True(State(Hero(10001), "stay1") && State(Hero(10002), "stay2") && State(Hero(10003), "stay3"));
        Assert.Equal(10001, SingletonWindow<MainWindow>.Instance.player.curPlayerId);
        // A swipe of exactly 20 pixels leaves the heroes in place; only one over 20 rotates them.
        host.Execute("drag drag 20");
        Assert.True(State(Hero(10001), "stay1"));
        // A leftward swipe of 40 moves each hero one slot on: 1 to 2, 2 to 3 and 3 to 1.
        host.Execute("drag drag -40");
        Assert.True(State(Hero(10001), "1to2") && State(Hero(10002), "2to3") && State(Hero(10003), "3to1"));
        host.Execute("wait 1.1");
        // When the turn finishes, the hero now in front, 10003, is current.
        Assert.Equal(10003, SingletonWindow<MainWindow>.Instance.player.curPlayerId);
        Assert.True(Play.Logged("Audio hero change 10003"));

        // The run takes the hero in front, with his attack and skill.
        Play.ToRun(Play.ToShop(host));
        Assert.Equal(10003, Player.Instance.baseId);
        Assert.Equal(ConfigPlayerLvDataMgr.GetData(10003, 1).attack, Player.Instance.playerInfo.atk);
        Assert.Equal(ConfigSkillDataMgr.GetByJob_Lv(10003, 1).id, Player.Instance.skill.skillId);
    }

    [Fact]
    public void CityHeroesPlayBornIdlesSkillIdlesAndGoOutAndInWithTheirEffects()
    {
        GameHost host = Play.ToMain(10002);
        CityPlayer hero = Hero(10001);
        Transform body = hero.transform.GetChild(0);
        GameObject idle01 = body.Find("idle01").gameObject, idle02 = body.Find("idle02").gameObject;
        GameObject cityEffect = hero.transform.Find("role_zhujiemianjuese_effect01").gameObject;
        Assert.True(State(body, "idle_01") && idle02.activeSelf && !idle01.activeSelf && cityEffect.activeSelf);
        // Setting SkillRandom to 100 makes the next idle the skill idle, idle_02, which swaps
        // which idle effect is active.
        hero.SkillRandom = 100;
        host.Execute("wait 1.6");
        Assert.True(State(body, "idle_02") && idle01.activeSelf && !idle02.activeSelf);
        host.Execute("wait 2");
        Assert.True(State(body, "idle_01"));
        // The born animation turns both idle effects off until it ends and the idle resumes.
        hero.PlayerBorn();
        Assert.True(State(body, "born") && !idle01.activeSelf && !idle02.activeSelf);
        host.Execute("wait 1.6");
        Assert.True(State(body, "idle_01"));

        CityPlayer next = Hero(10002);
        // PlayOut hands over to nextCityPlayer: the hero's root plays out while the body runs, and
        // the idle02 and city effects go off.
        hero.nextCityPlayer = next;
        hero.PlayOut();
        Assert.True(State(hero, "out") && State(body, "run") && !idle02.activeSelf && !cityEffect.activeSelf);
        host.Execute("wait 1.1");
        Assert.False(hero.gameObject.activeSelf);
        // After about a second the outgoing hero is hidden and the next one plays in from x 999.
        Assert.True(State(next, "in") && next.transform.localPosition.x == 999);
        host.Execute("wait 1");
        Assert.Equal(1, SingletonWindow<MainWindow>.Instance.player.LoadNum);
    }

    [Fact]
    public void GuideShowsAStepOnlyOnItsWindowAndATapRunsItAndMovesOn()
    {
        GameHost host = Play.ToMain();
        GameData.guideData.guide_id = 2;
        // A step for another window does nothing while the main window is in front.
        GuideWindow.DoGuide("LevelResultWindow");
        Assert.False(SingletonWindow<GuideWindow>.Instance.IsOpened);
        host.Execute("click btn_kupao");
        host.Execute("wait 0.5");
        Assert.Contains("lb_hint \"点击开始游戏\"", host.Show());
        // Tapping the guide runs the step, ends the newbie guide and closes the window; two
        // seconds later the run state is active.
        host.Execute("click btn_guide");
        Assert.False(GuideWindow.HasNewbieGuide);
        Assert.False(SingletonWindow<GuideWindow>.Instance.IsOpened);
        host.Execute("wait 2");
        Assert.Equal("GameState_Kupao", Singleton<GameStateMgr>.Instance.CurrentStateName);
    }

    [Fact]
    public void ExchangeCodesAreGrantedOnceAndRefusalsShowTheReason()
    {
        GameHost host = Play.ToMain();
        // The exchange needs a synchronized clock, so it is synced before the window opens.
        Clock.Instance.SyncServerTime();
        Play.Until(host, () => Clock.Instance.IsTimeSynchronized());
        Find("Btns_TL/Down/Sub/Grid/BTN-Exchange").SetActive(true);
        host.Execute("click BTN-Exchange");
        host.Execute("type AnchorCenter/Input");
        host.Execute("click BtnOk");
        Assert.False(SingletonWindow<BusyWindow>.Instance.IsOpened);
        host.Execute("type AnchorCenter/Input GOLD888");
        host.Execute("click BtnOk");
        // GOLD888 grants 888 gold, 2000 to 2888, and opens the reward window once the answer
        // arrives.
        Play.Until(host, () => GameData.gold == 2888);
        Assert.False(SingletonWindow<BusyWindow>.Instance.IsOpened);
        Assert.True(SingletonWindow<RewardWindow>.Instance.IsOpened);
        host.Execute("click BtnOk");
        // The same code a second time is refused as already used, and an unknown code as
        // nonexistent; neither changes gold.
        Play.Until(host, () => host.Show().Contains("兑换码已使用"));
        host.Execute("type AnchorCenter/Input NOSUCHCODE");
        host.Execute("click BtnOk");
        Play.Until(host, () => host.Show().Contains("兑换码不存在"));
        Assert.Equal(2888, GameData.gold);
        host.Execute("click ExchangeWindow/AnchorCenter/BG/btn_close");
        host.Execute("click BTN-Exchange");
        Assert.True(Play.Opened<ExchangeWindow>());
    }
}
