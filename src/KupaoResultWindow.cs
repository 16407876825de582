/*
 * Each time the window becomes active it scales the run's score and coins by percentage bonuses,
 * credits the gold, reports task progress, updates the high score and may open the next infinite
 * reward box. The double-gold and share buttons record a reward type on PluginResponse before
 * calling PluginRequest. The back and shop buttons set static flags and switch to the main state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The infinite run's result: score and coins with the king's and the buffs' bonuses, the high
/// score, double gold by ad, the share reward, and back to the menu or to the infinite shop.
/// </summary>
public class KupaoResultWindow : SingletonWindow<KupaoResultWindow>
{
    /// <summary>
    /// Both buttons set ReturnToMain, and one of the two Has flags tells which button it was;
    /// nothing in this class clears them.
    /// </summary>
    public static bool ReturnToMain;
    public static bool HasReturnToMain;
    public static bool HasReturnToMainShop;

    UILabel lb_score;
    UILabel lb_score_add;
    UILabel lb_gold;
    UILabel lb_gold_add;
    UILabel lb_highscore;
    GameObject spr_newrecord;
    GameObject btn_double;

    /// <summary>
    /// The gold credited at activation, kept so RewardDoubleGold can credit the same amount a
    /// second time.
    /// </summary>
    int EndGoldNum;

    public KupaoResultWindow()
        : base(WindowDef.LayerType.Panel1)
    {
    }

    public override string Bundle { get { return "KupaoResultWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        lb_score = Find<UILabel>("AnchorCenter/lb_score");
        lb_score_add = Find<UILabel>("AnchorCenter/lb_score_add");
        lb_gold = Find<UILabel>("AnchorCenter/lb_gold");
        lb_gold_add = Find<UILabel>("AnchorCenter/lb_gold_add");
        lb_highscore = Find<UILabel>("AnchorCenter/lb_highscore");
        spr_newrecord = Find("AnchorCenter/spr_newrecord");
        btn_double = Find("AnchorCenter/btn_double");
        Register(btn_double).onClick = OnClickDoubleGold;
        Register("AnchorCenter/btn_share").onClick = OnClickShare;
        Register("AnchorCenter/btn_back").onClick = OnClickBack;
        Register("AnchorCenter/btn_shop").onClick = OnClickShop;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (!active)
            return;

        Time.timeScale = 1;
        KupaoData data = Singleton<KupaoData>.Instance;
        float scoreAdd = 0;
        float goldAdd = 0;
        // King skill 2 gives the score percentage and skill 1 the gold percentage; a level with no
        // config row leaves that bonus at 0.
        ConfigKingSkillData csd = ConfigKingSkillDataMgr.Get(2, GameData.kingData.king_skill2_lv);
        if (csd != null)
            scoreAdd = csd.score;
        csd = ConfigKingSkillDataMgr.Get(1, GameData.kingData.king_skill1_lv);
        if (csd != null)
            goldAdd = csd.gold;
        // The buff adds are fractions turned into percentage points: a king gold of 10,
        // extraCoinsAdd 0.1 and settlementCoinAdd 0.05 give a goldAdd of 25.
        goldAdd += (data.buffParms.extraCoinsAdd + data.buffParms.settlementCoinAdd) * 100;
        scoreAdd += (data.buffParms.extraScoreAdd + data.buffParms.settlementScoreAdd) * 100;

        // The result is truncated after float arithmetic: 1000 points with scoreAdd 25 give 1250,
        // and 7 coins with goldAdd 25 give 8.75, so 8.
        int score = (int)(data.GetTotalScore() * (100 + scoreAdd) / 100);
        EndGoldNum = (int)(data.GetTotalCoins() * (100 + goldAdd) / 100);
        // This runs on every activation, so the gold and the task reports below are credited again
        // if the window is reactivated.
        GameData.gold += EndGoldNum;
        PluginRequest.Instance.GetItem("2", "金币", EndGoldNum, "无尽模式获得");
        GameData.TaskFinishInfiniteTimes();
        GameData.TaskRefleshInfiniteScore(score);
        GameData.TaskTotalRefleshCoins(EndGoldNum);
        GameData.TaskTotalKillMonster(data.numKillMonsters);

        // The comparison is strict, so a score equal to the high score is not a record.
        bool newRecord = score > GameData.resultData.LastKuapoHighScore;
        if (newRecord)
        {
            GameData.resultData.LastKuapoHighScore = score;
            GameData.resultData.KuapoHighScoreTimestamp = (int)Singleton<Clock>.Instance.seconds;
        }
        lb_score.text = score.ToString();
        lb_score_add.text = string.Format("+{0}%", scoreAdd);
        lb_gold.text = EndGoldNum.ToString();
        lb_gold_add.text = string.Format("+{0}%", goldAdd);
        lb_highscore.text = GameData.resultData.LastKuapoHighScore.ToString();
        spr_newrecord.SetActive(newRecord);
        btn_double.SetActive(GameData.globalData.CanAdForDoubleGold(IKupaoMode.Types.Infinite));

        // The first infinite reward the high score reaches; BoxOpenWindow offers the next ones.
        int lv = GameData.resultData.CurInfiniteRewardLv;
        // Here lv counts the rewards already taken. Only one level advances per result: with lv 2
        // and a high score past rewards 3 and 4, only reward 3 opens and lv becomes 3.
        if (lv < ConfigInfiniteRewardDataMgr.GetCount() && GameData.resultData.LastKuapoHighScore >= ConfigInfiniteRewardDataMgr.Get(lv + 1).score)
        {
            SingletonWindow<BoxOpenWindow>.Instance.Open(ConfigInfiniteRewardDataMgr.Get(lv + 1).GetRewardList(), true, 0);
            GameData.resultData.CurInfiniteRewardLv = lv + 1;
        }
    }

    void OnClickDoubleGold(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        PluginResponse.Instance.curAdRewardType = PluginResponse.AdRewardType.Type_DoubleGold;
        PluginRequest.Instance.OnShowReward();
    }

    void OnClickShare(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_OtherShare;
        PluginRequest.Instance.OnWechatShare(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(98).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    void OnClickBack(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ReturnToMain = true;
        HasReturnToMain = true;
        // Back and shop lead to the same state; only the flag they set differs.
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }

    void OnClickShop(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ReturnToMain = true;
        HasReturnToMainShop = true;
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Main");
    }

    public void RewardDoubleGold()
    {
        // Marks the infinite-mode ad as used and adds EndGoldNum once more. It then hides the
        // button so this result cannot be doubled twice.
        GameData.globalData.RefleshAdForDoubleGold(IKupaoMode.Types.Infinite);
        GameData.AddItem(2, EndGoldNum);
        SingletonWindow<RewardWindow>.Instance.Open(new List<ItemData> { new ItemData(2, EndGoldNum) }, ConfigMultilingualDataMgr.Get(22).value);
        btn_double.SetActive(false);
    }

    public void RewardDoubleGoldFail()
    {
        // After a failed ad, the button reappears only while double gold is still allowed for
        // infinite mode.
        btn_double.SetActive(GameData.globalData.CanAdForDoubleGold(IKupaoMode.Types.Infinite));
    }

    public void RewardForShareSuc()
    {
        ShareWindow.RewardForOtherShare();
    }
}
