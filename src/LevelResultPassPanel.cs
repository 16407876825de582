using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pass panel: score, gold and their bonuses, experience, last high score, the first-pass mark
/// and the items picked up in the run.
/// </summary>
public class LevelResultPassPanel : DialogBase
{
    private UILabel lb_score;
    private UILabel lb_score_add;
    private UILabel lb_gold;
    private UILabel lb_gold_add;
    private UILabel lb_exp;
    private UILabel lb_highscore;
    private GameObject firstpass;
    private UILabel lb_rewards;

    public LevelResultPassPanel(GameObject go)
        : base(go)
    {
        lb_score = Find<UILabel>("lb_score");
        lb_score_add = Find<UILabel>("lb_score_add");
        lb_gold = Find<UILabel>("lb_gold");
        lb_gold_add = Find<UILabel>("lb_gold_add");
        lb_exp = Find<UILabel>("lb_exp");
        lb_highscore = Find<UILabel>("lb_highscore");
        firstpass = Find("firstpass");
        lb_rewards = Find<UILabel>("lb_rewards");
        firstpass.SetActive(false);
    }

    public void RefreshScore(string score)
    {
        lb_score.text = score;
    }

    public void RefreshScoreAdd(float scoreAdd)
    {
        lb_score_add.text = string.Format("+{0}%", scoreAdd);
    }

    public void RefreshGoldNum(string gold)
    {
        lb_gold.text = gold;
    }

    public void RefreshGoldAdd(float goldAdd)
    {
        lb_gold_add.text = string.Format("+{0}%", goldAdd);
    }

    public void RefreshExp(int exp)
    {
        lb_exp.text = string.Format("+{0}", exp);
    }

    public void RefreshLastHighScore(int score)
    {
        lb_highscore.text = score.ToString();
    }

    /// <summary>
    /// A dungeon with no star saved yet is passed for the first time (stars are saved later).
    /// </summary>
    public void RefreshFirstPassReward()
    {
        LevelResultWindow wnd = SingletonWindow<LevelResultWindow>.Instance;
        wnd.isFirstPass = GameData.GetDungeonTotalStar(MapWindow.curDungeonId) == 0;
        firstpass.SetActive(wnd.isFirstPass);
        wnd.ShowAfterFirstPassReward();
    }

    public void RefreshRewardLists()
    {
        List<string> names = new List<string>();
        foreach (ItemData data in Singleton<KupaoData>.Instance.itemDatas)
        {
            names.Add(string.Format("{0} x{1}", ConfigItemDataMgr.Get(data.id).name, data.num));
        }
        lb_rewards.text = string.Join("  ", names.ToArray());
    }
}
