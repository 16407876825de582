/*
 * Runs the end-of-level result screen: when the window becomes active it applies skill and item
 * bonuses to the run's score and coins, feeds the run's statistics into the task counters, credits
 * the gold and decides pass or fail from the objective stars. Control then moves through timed
 * coroutines: background, then the pass or fail panel, then on a pass the score roll-up,
 * first-pass reward, chest animation and free box reward. Button handlers set static return flags
 * before switching to GameState_Main. Purchase and rewarded-ad requests go through PluginRequest,
 * with the expected action stored on PluginResponse first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
/// <summary>
/// Holds the helper panels built in OnStart and the per-run results computed in OnActive. OnActive
/// must run before the coroutine chain, because the panels read EndScore, EndGoldNum and
/// CurDungeonStar.
/// </summary>
public class LevelResultWindow : SingletonWindow<LevelResultWindow>
{
    GameObject m_ResultPanel;
    GameObject m_RewardPanel;
    GameObject m_FailPanel;
    GameObject m_bgPanel;
    GameObject top_Panel;
    UILabel lb_reward_price;
    GameObject[] m_ItemPrefab;
    GameObject m_ItemList;
    UISlider sp_count;
    UISprite spr_cd;
    UILabel lab_count;
    GameObject btn_left;
    UILabel lb_tips;
    GameObject lb_firsttips;
    UILabel lb_allget_cost;
    GameObject btn_allget;
    GameObject btn_back;
    GameObject btn_strong;
    GameObject btn_restart;
    GameObject libaogugu_effect;      //领取奖励
    GameObject goumai_shouzhi_effect; //购买

    /// <summary>
    /// Each star field is 0 or 1, set by CheckCurrentDungeonStar; CurDungeonStar is their sum.
    /// </summary>
    int star_1;
    int star_2;
    int star_3;
    int clickTime;

    /// <summary>
    /// StartScore is where the score roll-up begins; EndScore and EndGoldNum are the bonus-adjusted
    /// totals credited and displayed.
    /// </summary>
    int StartScore;
    int EndScore;
    int EndGoldNum;
    /// <summary>
    /// Percentage bonuses: 20 means +20%, applied as (100 + bonus) / 100.
    /// </summary>
    float scoreAdd;
    float goldAdd;

    /// <summary>
    /// These static flags are only written here, each time just before switching to GameState_Main;
    /// this class never reads them.
    /// </summary>
    public static bool ReturnToMap;
    public static bool HasReturnToMap;
    public static bool HasReturnToMain = true;

    public static bool HasReturnJunZhu;
    public static bool HasReturnJunShi;
    public static bool HasReturnStrengthen;
    public static bool HasReturnHero;

    public bool HasShowBgPanel;
    int curDungeonStar;
    public int clickBoxIndex;
    float ElapsedTime;
    LevelResultBgPanel levelBgPanel;
    LevelResultPassPanel levelPassPanel;
    LevelResultFailPanel levelFailPanel;
    CounsellorPanel counsellorPanel;
    public bool isFirstPass;
    BoxPanel boxPanel;
    /// <summary>
    /// Length of the score roll-up in seconds, and also the pause before the first-pass reward.
    /// </summary>
    float RunTime = 0.5f;

    public LevelResultWindow() : base(WindowDef.LayerType.Panel1) { }

    public int ClickTime { get { return clickTime; } set { clickTime = value; } }

    public int CurDungeonStar { get { return curDungeonStar; } set { curDungeonStar = value; } }

    public override string Bundle
    {
        get
        {
            return "LevelResultWindow";
        }
    }

    public override void Open()
    {
        base.Open();
    }

    protected override void OnStart()
    {
        base.OnStart();

        // All node lookups depend on the prefab hierarchy; a renamed path leaves the field null,
        // and the Register calls below would then fail.
        m_bgPanel = Find("AnchorTop/Background");
        m_ResultPanel = Find("AnchorTop/ResultPanel");
        m_FailPanel = Find("AnchorTop/FailPanel");
        m_RewardPanel = Find("AnchorCenter/RewardPanel");

        top_Panel = Find("AnchorTop");

        lb_reward_price = Find<UILabel>("AnchorCenter/RewardPanel/lb_price");


        lb_tips = Find<UILabel>("AnchorCenter/RewardPanel/lb_tips");
        lb_firsttips = Find("AnchorCenter/RewardPanel/lb_firsttips");
        lb_allget_cost = Find<UILabel>("AnchorCenter/RewardPanel/btn_allget/Label");

        // Six fixed slots, box_item_1 to box_item_6, mapped to indices 0 to 5.
        m_ItemPrefab = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            m_ItemPrefab[i] = Find(string.Format("AnchorCenter/RewardPanel/ItemList/box_item_{0}", i + 1));
        }
        m_ItemList = Find("AnchorCenter/RewardPanel/ItemList");
        sp_count = Find<UISlider>("AnchorCenter/RewardPanel/ProgressBar");
        spr_cd = Find<UISprite>("AnchorCenter/RewardPanel/ProgressBar/spr_cd");
        lab_count = Find<UILabel>("AnchorCenter/RewardPanel/sp_count/lab_count");

        btn_left = Find("AnchorCenter/RewardPanel/Panel/btn_left");
        btn_allget = Find("AnchorCenter/RewardPanel/btn_allget");

        btn_back = Find("AnchorTop/Background/BTN_Back");
        btn_restart = Find("AnchorTop/Background/BTN_Restart");
        btn_strong = Find("AnchorTop/Background/BTN_Strong");

        libaogugu_effect = Find("AnchorCenter/RewardPanel/btn_allget/ui_libaogugu_effect01");
        goumai_shouzhi_effect = Find("AnchorCenter/RewardPanel/btn_allget/ui_goumaishouzhi_effect01");

        levelBgPanel = new LevelResultBgPanel(m_bgPanel);
        levelFailPanel = new LevelResultFailPanel(m_FailPanel);
        levelPassPanel = new LevelResultPassPanel(m_ResultPanel);

        counsellorPanel = new CounsellorPanel(Find("AnchorTop/Background/CounsellorShow"));
        counsellorPanel.ShowCounsellorPanel(false);
        boxPanel = new BoxPanel(Find("AnchorCenter/BoxPanel"));
        // Preloads the same effect that GuideClickGuanYu later loads, but only while the newbie
        // guide is active.
        if (GuideWindow.HasNewbieGuide)
        {
            Singleton<AssetMgr>.Instance.LoadEffect("fx_king_01_change", null, true);
        }
        Register(btn_left).onClick = _OnClickLeftBoxPanel;
        Register(btn_allget).onClick = _OnClickAllGet;
        Register(btn_restart).onClick = _OnClickDoubleGold;
        Register(btn_back).onClick = _OnClickBack;
        Register(btn_strong).onClick = _OnClickStrong;

        Register(Find("AnchorTop/FailPanel/ways/btn_hero")).onClick = _OnClickGotoHero;
        Register(Find("AnchorTop/FailPanel/ways/btn_junzhu")).onClick = _OnClickGotoJunZhu;
        Register(Find("AnchorTop/FailPanel/ways/btn_counsellor")).onClick = _OnClickGotoJunShi;
        Register(Find("AnchorTop/FailPanel/ways/btn_strengthen")).onClick = _OnClickGotoStrengthen;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Runs only on activation; the bonuses are rebuilt from zero each time, so reopening
            // does not stack them.
            GameData.globalData.RefleshAdForDungeonResult();
            if (Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().type == IKupaoMode.Types.Infinite)
                GameData.TaskFinishInfiniteTimes();

            // Skill 2 supplies the score bonus and skill 1 the gold bonus, each looked up by its
            // current level; a missing config row leaves that bonus at 0.
            scoreAdd = goldAdd = 0;
            //经验加成buff
            ConfigKingSkillData csd = ConfigKingSkillDataMgr.Get(2, GameData.kingData.king_skill2_lv);
            if (csd != null)
            {
                scoreAdd = csd.score;
            }
            //金币加成buff
            csd = ConfigKingSkillDataMgr.Get(1, GameData.kingData.king_skill1_lv);
            if (csd != null)
            { goldAdd = csd.gold; }
            //添加道具增益
            goldAdd += Singleton<KupaoData>.Instance.buffParms.extraCoinsAdd * 100;
            goldAdd += Singleton<KupaoData>.Instance.buffParms.settlementCoinAdd * 100;
            scoreAdd += Singleton<KupaoData>.Instance.buffParms.extraScoreAdd * 100;
            scoreAdd += Singleton<KupaoData>.Instance.buffParms.settlementScoreAdd * 100;
            Logger.Debug("scoreAdd = " + scoreAdd + " goldAdd = " + goldAdd);

            // Example: total score 10000 with scoreAdd 20 gives EndScore 12000. GetEndGold(12000)
            // = 141; with 59 coins and goldAdd 10, EndGoldNum = (141 + 59) * 110 / 100 = 220.
            EndScore = (int)(Singleton<KupaoData>.Instance.GetTotalScore() * (100 + scoreAdd) / 100);
            EndGoldNum = (int)((GetEndGold(EndScore) + Singleton<KupaoData>.Instance.GetTotalCoins()) * (100 + goldAdd) / 100);
            Logger.Debug("EndGoldNum = " + EndGoldNum + " EndScore = " + EndScore);
            // Task counters receive the bonus-adjusted totals, while the counts below are the
            // run's raw statistics.
            GameData.TaskTotalRefleshCoins(EndGoldNum);
            if (Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().type == IKupaoMode.Types.Infinite)
                GameData.TaskRefleshInfiniteScore(EndScore);
            else if (Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().type == IKupaoMode.Types.Task)
                GameData.TaskRefleshTaskScore(EndScore);

            GameData.TaskPickUpItem(Singleton<KupaoData>.Instance.itemDatas);
            GameData.TaskAddRoll(Singleton<KupaoData>.Instance.numRolls);
            GameData.TaskAddJump(Singleton<KupaoData>.Instance.numJumps);
            GameData.TaskCombo(Singleton<KupaoData>.Instance.maxCombo);
            // The blue, green and red change-body counts are summed into one total for this task.
            GameData.TaskSingleChangeBody(Singleton<KupaoData>.Instance.numBlueChangeBody + Singleton<KupaoData>.Instance.numGreenChangeBody + Singleton<KupaoData>.Instance.numRedChangeBody);
            GameData.TaskTotalKillMonster(Singleton<KupaoData>.Instance.numKillMonsters);
            GameData.TaskTotalSkillTimes(Singleton<KupaoData>.Instance.numSkillTimes);
            //任务统计（累计变身次数）
            GameData.TaskTotalChangeXHero(Singleton<KupaoData>.Instance.playerChangeBodyDatas);
            //任务统计（关卡中变身斩杀）
            GameData.TaskTotalChangeXHeroKillMonster(Singleton<KupaoData>.Instance.playerChangeBodyKillMonsterDatas);

            // Restores normal game speed before Init, because the result coroutines use
            // WaitForSeconds, which follows Time.timeScale.
            Time.timeScale = 1;
            Init();
        }
    }

    public void Init()
    {
        // Stars must be computed first, since the branch below and every later panel depend on
        // CurDungeonStar.
        CheckCurrentDungeonStar();

        // Produces a small offset, not the score itself: 12345 becomes 1000, and anything under 10
        // becomes 0.
        StartScore = GetNum(Singleton<KupaoData>.Instance.GetTotalScore());
        // Gold is credited here on every Init, pass or fail, before any panel is shown.
        GameData.gold += EndGoldNum;
		
		PluginRequest.Instance.GetItem("2", "金币", EndGoldNum, "关卡中获得");
		
        if (CurDungeonStar == 0)
        {
            AudioManager.PlayAudio(15);
			
		    PluginRequest.Instance.FailLevel(MapWindow.curDungeonId.ToString(), "关卡星数不足"); //失败星数不足
            m_bgPanel.SetActive(false);
            SwtichToResultPanel();
            ReturnToMap = false;
            HasReturnToMap = false;
            LevelResultWindow.HasReturnToMain = false;
        }
        else
        {
            AudioManager.PlayAudio(11);
            // Experience uses the raw total score, not EndScore: 10000 adds 500 to the pool.
            GameData.kingData.king_exp_pool += Singleton<KupaoData>.Instance.GetTotalScore() / 20;
			
	PluginRequest.Instance.CompleteLevel(MapWindow.curDungeonId.ToString());
			
            m_ResultPanel.SetActive(false);
            m_FailPanel.SetActive(false);
            m_bgPanel.SetActive(false);
            ReturnToMap = false;
            HasReturnToMap = false;
            LevelResultWindow.HasReturnToMain = false;
            AudioManager.PlayAudio(7);
            SwtichToResultPanel();
        }
    }

    public int GetEndGold(float score)
    {
        // Gold rises with score but stays below 200: score 5000 gives 100, score 15000 gives 150,
        // score 0 gives 0.
        return (int)(200 * score / (score + 5000));
    }

    void CheckCurrentDungeonStar()
    {
        star_1 = star_2 = star_3 = 0;
        // Stars 2 and 3 count only when objective 0 is met. Objectives 1 and 2 alone give 0 stars
        // and the fail path; objectives 0 and 2 give 2 stars.
        if (Module<KupaoModeMgr>.Instance.To<KupaoModeTask>().CheckObjectiveStatus(0) == true) star_1 = 1;
        if (Module<KupaoModeMgr>.Instance.To<KupaoModeTask>().CheckObjectiveStatus(1) == true && star_1 == 1) star_2 = 1;
        if (Module<KupaoModeMgr>.Instance.To<KupaoModeTask>().CheckObjectiveStatus(2) == true && star_1 == 1) star_3 = 1;
        CurDungeonStar = star_1 + star_2 + star_3;
    }

    int GetNum(int num)
    {
        // Divides by 10 until a single digit remains, multiplying x by 10 each time, and returns x
        // / 10. Example: 345 leads to x = 100, so the result is 10.
        int x = 1;
        while (num / 10 != 0)
        {
            num = num / 10;
            x = x * 10;
        }
        return x / 10;
    }
    /// <summary>
    /// Stored stars are never lowered: a 1 already saved for a slot wins over this run's 0, so each
    /// saved star is the best result for that slot. Without saved data, this run's stars are
    /// written as they are.
    /// </summary>
    void SaveDungeonStarInfo()
    {
        DungeonSubData subData = GameData.GetDungeonData(MapWindow.curDungeonId);
        if (subData != null)
        {
            star_1 = subData.dung_st1 == 1 ? subData.dung_st1 : star_1;
            star_2 = subData.dung_st2 == 1 ? subData.dung_st2 : star_2;
            star_3 = subData.dung_st3 == 1 ? subData.dung_st3 : star_3;
            GameData.SetDungeonStar(MapWindow.curDungeonId, star_1, star_2, star_3);
        }
        else
        {
            GameData.SetDungeonStar(MapWindow.curDungeonId, star_1, star_2, star_3);
        }
    }

    //一键领取奖励
    public void _OnClickAllGet(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // Config id 40060314 is the same purchase whose price UpdateClickPay shows. purchaseAction
        // is set before Purchase, so it is in place before any response arrives.
        ConfigPurchaseData purchaseData = ConfigPurchaseDataMgr.Get(40060314);
        ConfigPurchaseDataMgr.CurPurchaseData = purchaseData;
        PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_TreasureBoxAll;
        PluginRequest.Instance.Purchase(purchaseData, string.Empty);
    }

    //领取（一键领取奖励）
    public void _OnClickLeftBoxPanel(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        SwtichToResultPanel();
    }

    //多倍领取
    public void _OnClickDoubleGold(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // Sets the reward type before showing the ad. RewardDoubleGold and RewardDoubleGoldFail
        // handle the two possible outcomes.
        PluginResponse.Instance.curAdRewardType = PluginResponse.AdRewardType.Type_DoubleGold;
        PluginRequest.Instance.OnShowReward();
    }

    /// <summary>
    /// Parameterless wrapper for callers that have no clicked GameObject; the handler ignores go.
    /// </summary>
    public void OnClickBack()
    {
        _OnClickBack(null);
    }
    //返回
    public void _OnClickBack(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
        Logger.Debug("_OnClickBack");
        ReturnToMap = false;
        HasReturnToMap = false;
        // Unlike the other exits, this one sets HasReturnToMain to true and closes the window
        // before the state change.
        HasReturnToMain = true;
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }
    public void OnClickStrong() { _OnClickStrong(null); }
    public void GuideClickGuanYu()
    {
        // Grants the item id held in the firstplayer_item constant. The value must parse as an int
        // or int.Parse throws.
        List<ItemData> itemdatas = new List<ItemData>();
        itemdatas.Add(new ItemData(int.Parse(ConfigConstantDataMgr.Get("firstplayer_item").value), 1));
        GameData.AddPlayer(itemdatas[0].id);
        SingletonWindow<RewardWindow>.Instance.OpenByType(0, itemdatas, ConfigMultilingualDataMgr.Get(22).value, string.Empty) ;
        // Star saving and button display wait until the reward window closes, matching what
        // OpenFreeBoxReward does outside the guide.
        SingletonWindow<RewardWindow>.Instance.AddCloseHandle(() =>
        {
            SaveDungeonStarInfo();
            levelBgPanel.ShowBtn(true);
            counsellorPanel.ShowCounsellorPanel(true);
        });
        Singleton<AssetMgr>.Instance.LoadEffect("fx_king_01_change", (prefab) =>
        {
            GameObject changeEffect = Utils.Instantiate(prefab, null, false);
            // The spawned effect destroys itself after 7.5 seconds; the sound is scheduled 3000
            // units after the effect loads.
            changeEffect.SafeGetComponent<AutoDestroy>().delayTime = 7.5f;
            Scheduler.RegisterEvent(3000, () => { AudioManager.PlayAudio(50, 0);   }, false); // 进阶音效
        });
    }

    //升级
    public void _OnClickStrong(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Logger.Debug("_OnClickStrong");
        // A passed level advances curDungeonId to the next dungeon before opening the map; a
        // failed one keeps the same dungeon. Both set KupaoResultWindow's static flags, not this
        // class's.
        if (CurDungeonStar != 0)
        {
            MapWindow.curDungeonId = ConfigDungeonDataMgr.GetNextDungeonId(MapWindow.curDungeonId);
            ReturnToMap = true;
            HasReturnToMap = true;
            KupaoResultWindow.ReturnToMain = false;
            KupaoResultWindow.HasReturnToMain = false;
            MapWindow.openWithDetail = true;
            Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
        }
        else
        {
            ReturnToMap = true;
            HasReturnToMap = true;
            KupaoResultWindow.ReturnToMain = false;
            KupaoResultWindow.HasReturnToMain = false;
            MapWindow.openWithDetail = true;
            Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
        }
    }

    /// <summary>
    /// Each fail-panel shortcut sets only its own static flag and then switches to GameState_Main.
    /// </summary>
    void _OnClickGotoHero(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        LevelResultWindow.HasReturnHero = true;
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }
    void _OnClickGotoJunShi(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        LevelResultWindow.HasReturnJunShi = true;
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }
    void _OnClickGotoJunZhu(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        LevelResultWindow.HasReturnJunZhu = true;
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }
    void _OnClickGotoStrengthen(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        LevelResultWindow.HasReturnStrengthen = true;
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }
    /// <summary>
    /// Total delay is 1.0 second: the background shows its pass or fail state at 0.6 s, and the
    /// result panel appears 0.4 s later.
    /// </summary>
    IEnumerator StartShowBg()
    {
        yield return new WaitForSeconds(0.6f);
        levelBgPanel.ShowPassOrFail(CurDungeonStar > 0);
        yield return new WaitForSeconds(0.4f);
        ShowPassOrFail();
    }

    /// <summary>
    /// Starts the panel chain. Called from Init and from the left box-panel button, so it hides the
    /// reward panel first.
    /// </summary>
    void SwtichToResultPanel()
    {
        m_RewardPanel.SetActive(false);
        m_bgPanel.SetActive(true);
        levelBgPanel.ShowBg();
        StartCoroutine(StartShowBg());
    }

    public void ShowPassOrFail()
    {
        if (CurDungeonStar > 0)
        {
            m_ResultPanel.SetActive(true);
            m_FailPanel.SetActive(false);
            StartCoroutine(scoreAni());
        }
        else
        {
            m_ResultPanel.SetActive(false);
            m_FailPanel.SetActive(true);
            // The fail panel gets EndGoldNum, so gold earned on a failed run is still shown there.
            levelFailPanel.RefreshTaskData(EndGoldNum);
            StartCoroutine(ShowAfterTaskData());

            // A gift is offered only when fail gifts are configured and no plot window is active.
            // The list is copied before RandomSortList, GetData picks one entry, and CheckOpen
            // decides whether the gift window opens.
            if (ConfigGiftDefaultDataMgr.LevelFailDefaultGiftDatas.Count>0 && PlotWindow.Instance().IsActive() == false )
            {
                List<GiftBagWindow.GiftDefaultData> levelGift = new List<GiftBagWindow.GiftDefaultData>();
                for (int n = 0; n < ConfigGiftDefaultDataMgr.LevelFailDefaultGiftDatas.Count; n++)
                {
                    levelGift.Add(ConfigGiftDefaultDataMgr.LevelFailDefaultGiftDatas[n]);
                }
                GiftBagWindow.GiftDefaultData gift = ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList(levelGift));
                if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(gift))
                {
                    SingletonWindow<GiftBagWindow>.Instance.Open(null);
                }
            }
        }
    }
    IEnumerator ShowAfterTaskData()
    {
        yield return new WaitForSeconds(0.4f);
        levelBgPanel.ShowBtn(false);
    }

    IEnumerator scoreAni()
    {
        // The score ticks in 0.01-second steps across RunTime, so about 50 label updates over 0.5
        // seconds. ElapsedTime is reset to 0 afterward so the next open animates again.
        while (ElapsedTime <= RunTime)
        {
            // With EndScore 12000, the label starts at StartScore and rises by roughly 240 per
            // step. It is then set exactly to EndScore below, because the loop's float steps may
            // not end on the total.
            int RunScore = StartScore + Mathf.CeilToInt(ElapsedTime / RunTime * EndScore);
            levelPassPanel.RefreshScore(RunScore.ToString());
            AudioManager.PlayAudio(13);//分数滚动音效
            ElapsedTime += 0.01f;
            yield return new WaitForSeconds(0.01f);
        }

        levelPassPanel.RefreshScore(EndScore.ToString());
        levelPassPanel.RefreshGoldNum(EndGoldNum.ToString());
        levelPassPanel.RefreshGoldAdd(goldAdd);
        levelPassPanel.RefreshScoreAdd(scoreAdd);
        // Integer experience display: EndScore 4200 gives 4200 * 80 / 8400 = 40, and the value
        // stays under 80.
        levelPassPanel.RefreshExp(EndScore * 80 / (EndScore + 4200));
        ElapsedTime = 0;
        AudioManager.StopSoundById(13);//分数滚动音效
        yield return new WaitForSeconds(RunTime);
        // The first-pass reward follows the roll-up after another RunTime pause.
        RefreshFirstPassReward();
    }
    /// <summary>
    /// Public entry point that continues the pass flow after the first-pass reward.
    /// </summary>
    public void ShowAfterFirstPassReward()
    {
        CanShowBoxReward();
    }

    public void OpenFreeBoxReward()
    {
        // During the first-dungeon guide, control goes to GuideWindow, and stars are saved later
        // in GuideClickGuanYu's close handler.
        if (GuideWindow.IsGuidingFirstDungeon())
        {
            GuideWindow.DoGuide(Bundle);
        }
        else
        {
            SaveDungeonStarInfo();
            levelBgPanel.ShowBtn(true);
            counsellorPanel.ShowCounsellorPanel(true);
        }

        // levelpass_array is a semicolon-separated list of dungeon ids. Every entry must parse as
        // an int, and a gift is offered only when the current dungeon matches one of them.
        string levelpassstr = ConfigConstantDataMgr.Get("levelpass_array").value;
        string[] levelpassarr = levelpassstr.Split(';');
        if (levelpassarr != null && levelpassarr.Length > 0)
        {
            for (int i = 0; i < levelpassarr.Length; i++)
            {
                if (ConfigGiftDefaultDataMgr.LevelPassDefaultGiftDatas.Count > 0 && MapWindow.curDungeonId == int.Parse(levelpassarr[i]) && PlotWindow.Instance().IsActive() == false )
                {
                    List<GiftBagWindow.GiftDefaultData> levelGift = new List<GiftBagWindow.GiftDefaultData>();
                    for (int n = 0; n < ConfigGiftDefaultDataMgr.LevelPassDefaultGiftDatas.Count; n++)
                    {
                        levelGift.Add(ConfigGiftDefaultDataMgr.LevelPassDefaultGiftDatas[n]);
                    }
                    GiftBagWindow.GiftDefaultData gift = ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList(levelGift));
                    if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(gift))
                    {
                        SingletonWindow<GiftBagWindow>.Instance.Open(null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Either adds a random chest and plays its animation, continuing through AfterBoxAni, or goes
    /// straight to the free box reward. Both paths end with OpenFreeBoxReward and
    /// RefreshRewardLists.
    /// </summary>
    public void CanShowBoxReward()
    {

            if (GameData.CanAddChest())
            {
                GameData.AddRandomChest();
                boxPanel.ShowBoxAni(GameData.GetAllChest());
            }
            else
            {
                OpenFreeBoxReward();
                levelPassPanel.RefreshRewardLists();
            }

    }

    public void AfterBoxAni()
    {
        StartCoroutine(BoxRewardAni());
    }

    /// <summary>
    /// The chest reward appears 2 seconds after the animation, and the box panel closes 2.5 seconds
    /// later.
    /// </summary>
    IEnumerator BoxRewardAni()
    {
        yield return new WaitForSeconds(2.0f);
        boxPanel.ShowBoxReward();
        yield return new WaitForSeconds(2.5f);
        boxPanel.Close();
        OpenFreeBoxReward();

        levelPassPanel.RefreshRewardLists();
    }

    public ItemData FindItemData(List<ItemData> dataList, int id)
    {
        // List.Find returns the type's default value when no entry has that id.
        return dataList.Find(d => d.id == id);
    }

    public void RefreshLastHighScore(int score)
    {
        levelPassPanel.RefreshLastHighScore(score);
    }

    public void RefreshFirstPassReward()
    {
        levelPassPanel.RefreshFirstPassReward();
    }

    public void UpdateClickPay(int _clickIndex)
    {
        // The config price is divided by 100 with integer division, so 600 gives 6 and 50 gives 0.
        // A zero price leaves the label text unchanged.
        int price = ConfigPurchaseDataMgr.Get(40060314).price / 100;
        if (price != 0)
        {
            lb_reward_price.text = string.Format("{0}元", price);
        }
        // Pattern 0 shows a purchase caption; patterns 1 and 2 show confirm or claim captions with
        // hand-pointer effects. Pattern 2 moves the left button to the other side and dims the
        // price label to 180/255.
        if (ConfigGiftDefaultDataMgr.pattern == 0)
        {
            lb_allget_cost.text = string.Format("{0}元 购买", price);
            btn_left.transform.localPosition = new Vector3(280, 160, 0);
            lb_reward_price.alpha = 1;
            libaogugu_effect.SetActive(false);
            goumai_shouzhi_effect.SetActive(false);
        }
        else if (ConfigGiftDefaultDataMgr.pattern == 1)
        {
            lb_allget_cost.text = "确定";
            lb_reward_price.alpha = 1;
            btn_left.transform.localPosition = new Vector3(280, 160, 0);
            libaogugu_effect.SetActive(true);
            goumai_shouzhi_effect.SetActive(true);
        }
        else if (ConfigGiftDefaultDataMgr.pattern == 2)
        {
            lb_allget_cost.text = "领取";
            lb_reward_price.alpha = 180 / 255f;
            btn_left.transform.localPosition = new Vector3(-285, 160, 0);
            libaogugu_effect.SetActive(true);
            goumai_shouzhi_effect.SetActive(true);
        }

        // Click index 0 or 3 hides the all-get button. Otherwise the price label shows only when
        // the pattern is not 0.
        if (_clickIndex == 3 || _clickIndex == 0)
        {
            btn_allget.SetActive(false);
        }
        else
        {
            btn_allget.SetActive(true);
            lb_reward_price.gameObject.SetActive(ConfigGiftDefaultDataMgr.pattern == 0 ? false : true);
        }
    }

    GameObject effect;
    /// <summary>
    /// Loads the effect once and reuses it on later calls; passing false leaves it as it is. The
    /// load callback parents the effect to this window's m_wnd only if the singleton still exists.
    /// </summary>
    public void PlayEffect(bool isShow)
    {
        if (isShow)
        {
            if (effect == null)
            {
                Singleton<AssetMgr>.Instance.LoadEffect("ui_guankajiesuancg_effect01", (prefab) =>
                {
                    if (SingletonWindow<LevelResultWindow>.Instance != null)
                    {
                        effect = Utils.Instantiate(prefab, SingletonWindow<LevelResultWindow>.Instance.m_wnd.transform, false);
                        effect.SetActive(true);
                    }
                });
            }
            else
            {
                effect.SetActive(true);
            }
        }
    }

    public void ShowTopPanel(bool isShow)
    {
        top_Panel.SetActive(isShow);
        if (isShow)
        {
            levelBgPanel.RefreshStrongLabel();
        }
    }

    public void DelayClickLevelUpMax()
    {
        StartCoroutine(ClickLevelUpMax());
    }

    /// <summary>
    /// The delayed purchase fires only if a MessageBox is open 1.6 seconds later. It reuses the
    /// stored CurPurchaseData and tags the action as LevelUpMax.
    /// </summary>
    IEnumerator ClickLevelUpMax()
    {
        yield return new WaitForSeconds(1.6f);
        if (SingletonWindow<MessageBox>.Instance != null && SingletonWindow<MessageBox>.Instance.IsOpened)
        {
            PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_LevelUpMax;
            PluginRequest.Instance.Purchase(ConfigPurchaseDataMgr.CurPurchaseData, string.Empty);
        }
    }

    /// <summary>
    /// Sets every listed strengthen prop to its maximum level, then refreshes the star count and
    /// plays the success effect.
    /// </summary>
    public void RefreshStrengthenMax()
    {
        Logger.Debug("RefreshStrengthenMax");
        int length = ConfigStrengthenDataMgr.GetStrengthenDataCount();
        for (int n = 0; n < length; n++)
        {
            GameData.SetPropStrengthenData(ConfigStrengthenDataMgr.StrengthenPropIdList[n], ConfigStrengthenDataMgr.GetMaxStrengthenLv(ConfigStrengthenDataMgr.StrengthenPropIdList[n]));
        }
        levelBgPanel.RefreshStarNum();
        PlayStrengthenSucEffect();
    }

    GameObject strengthenEffect;
    /// <summary>
    /// The effect is created on first use and reused afterward. ShowEffect hides it 2 seconds after
    /// each call.
    /// </summary>
    public void PlayStrengthenSucEffect()
    {
        if (strengthenEffect == null)
        {
            Singleton<AssetMgr>.Instance.LoadEffect("ui_qianghuacg_effect001", (prefab) =>
            {
                if (SingletonWindow<StrengthenWindow>.Instance != null)
                {
                    strengthenEffect = Utils.Instantiate(prefab, SingletonWindow<LevelResultWindow>.Instance.m_wnd.transform, false);
                    strengthenEffect.SetActive(true);
                }
            });
        }
        else
        {
            strengthenEffect.SetActive(true);
        }
        StartCoroutine(ShowEffect());
    }

    IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(2.0f);
        if (strengthenEffect != null)
        {
            strengthenEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Credits EndGoldNum a second time as item 2, the same id Init reports for gold, so the run's
    /// gold is doubled. The button is then hidden so the reward can be claimed once.
    /// </summary>
    public void RewardDoubleGold()
    {
        GameData.globalData.RefleshAdForDoubleGold(IKupaoMode.Types.Task);
        List<ItemData> itemDatas = new List<ItemData>();
        itemDatas.Add(new ItemData(2, EndGoldNum));
        GameData.AddItem(2, EndGoldNum);
        SingletonWindow<RewardWindow>.Instance.Open(itemDatas, ConfigMultilingualDataMgr.Get(22).value);
        btn_restart.SetActive(false);
    }

    /// <summary>
    /// After a failed ad, the button stays visible only if another double-gold ad is still allowed
    /// for task mode.
    /// </summary>
    public void RewardDoubleGoldFail()
    {
        btn_restart.SetActive(GameData.globalData.CanAdForDoubleGold(IKupaoMode.Types.Task));
    }
}
