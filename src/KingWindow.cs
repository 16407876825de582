/*
 * Shows the pool and, for each of the two skill types, its level, its current bonus and the cost
 * of the next level. A level-up button pays that cost from the pool, raises the skill by one level
 * and redraws this window. It also calls RefleshTanhao on the main window's player, which reads
 * the same king data.
 */
using UnityEngine;

/// <summary>
/// The king: the experience pool that dungeon runs fill, and the two king skills it pays for
/// (1: gold, 2: score added at a dungeon result).
/// </summary>
public class KingWindow : SingletonWindow<KingWindow>
{
    public KingWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "KingWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        // Both buttons share one handler; OnClickLevelUp tells them apart by the name of each
        // button's parent object.
        Register("AnchorCenter/skill1/btn_levelup").onClick = OnClickLevelUp;
        Register("AnchorCenter/skill2/btn_levelup").onClick = OnClickLevelUp;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            Reflesh();
        }
    }

    private void Reflesh()
    {
        GameData.KingData king = GameData.kingData;
        SetUILabel("AnchorCenter/lb_exp", king.king_exp_pool.ToString());
        for (int type = 1; type <= 2; type++)
        {
            // A level with no config row gives a null cur, shown as +0%. A null next means there
            // is no further level, so the cost label shows multilingual text 63 instead.
            int lv = type == 1 ? king.king_skill1_lv : king.king_skill2_lv;
            ConfigKingSkillData cur = ConfigKingSkillDataMgr.Get(type, lv);
            ConfigKingSkillData next = ConfigKingSkillDataMgr.Get(type, lv + 1);
            string path = "AnchorCenter/skill" + type;
            SetUILabel(path + "/lb_lv", lv.ToString());
            SetUILabel(path + "/lb_value", cur == null ? "+0%" : string.Format("+{0}%", type == 1 ? cur.gold : cur.score));
            SetUILabel(path + "/lb_exp", next == null ? ConfigMultilingualDataMgr.Get(63).value : next.exp.ToString());
        }
    }

    private void OnClickLevelUp(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // Any parent name other than "skill1" is taken as skill 2.
        int type = go.transform.parent.name == "skill1" ? 1 : 2;
        GameData.KingData king = GameData.kingData;
        ConfigKingSkillData next = ConfigKingSkillDataMgr.Get(type, (type == 1 ? king.king_skill1_lv : king.king_skill2_lv) + 1);
        // For example, with a pool of 120 and next.exp 100 the pool drops to 20 and the level
        // rises by one. A pool of 90, or a skill at its last level, returns without any change.
        if (next == null || king.king_exp_pool < next.exp)
            return;
        king.king_exp_pool -= next.exp;
        if (type == 1)
            king.king_skill1_lv++;
        else
            king.king_skill2_lv++;
        Reflesh();
        SingletonWindow<MainWindow>.Instance.player.RefleshTanhao();
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
