/*
 * Builds one row per counsellor on start and rewrites each row's level, next cost and buy button
 * whenever the window is activated or a buy succeeds. A buy first stores the counsellor's id in
 * m_id, so the purchase reward callbacks can grant the bundle's items and then run Buy again for
 * that same counsellor. The share button's marker follows the daily other-share limit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The counsellors: each is bought (its level 1) and levelled with the items its next level costs;
/// short, the bundle offers, whose purchases finish the buy or the level up. Sharing grants the
/// share reward once a day.
/// </summary>
public class CounsellorWindow : SingletonWindow<CounsellorWindow>
{
    // The counsellor whose purchase is on its way.
    private int m_id;
    private Dictionary<int, GameObject> m_items = new Dictionary<int, GameObject>();

    public CounsellorWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "CounsellorWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        Register("AnchorCenter/btn_share").onClick = OnClickShare;
        foreach (ConfigCounsellorData data in ConfigCounsellorDataMgr.GetAll())
        {
            // Only level-1 rows add a row, so each counsellor gets exactly one, keyed by id.
            if (data.lv == 1)
                m_items.Add(data.id, Utils.AddRow(Wnd, "Counsellor_" + data.id, data.name, "btn_buy", OnClickBuy));
        }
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
        foreach (KeyValuePair<int, GameObject> pair in m_items)
        {
            int lv = GameData.GetCounsellorLv(pair.Key);
            // next is null at the counsellor's highest level: the cost label then shows a fixed
            // text and the buy button hides. cost[1] is the amount of item cost[0] that the next
            // level needs.
            ConfigCounsellorData next = ConfigCounsellorDataMgr.Get(pair.Key, lv + 1);
            Utils.Find<UILabel>(pair.Value, "lv").text = lv.ToString();
            Utils.Find<UILabel>(pair.Value, "cost").text = next == null ? ConfigMultilingualDataMgr.Get(63).value : next.cost[1].ToString();
            Utils.Find(pair.Value, "btn_buy").SetActive(next != null);
        }
        Find("AnchorCenter/btn_share/tanhao").SetActive(GameData.globalData.CanOtherShareReward());
    }

    private void OnClickBuy(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // The button's parent must be named Counsellor_<id>; a parent named Counsellor_3 gives
        // m_id 3.
        m_id = int.Parse(go.transform.parent.name.Split('_')[1]);
        Buy();
    }

    private void Buy()
    {
        // Level 0 means not bought, so the next level is 1 and the action is the buy; any higher
        // level takes the level-up action. Only when Pay returns true does the level advance and
        // the screens refresh.
        int lv = GameData.GetCounsellorLv(m_id);
        ConfigCounsellorData next = ConfigCounsellorDataMgr.Get(m_id, lv + 1);
        if (Payment.Pay(next.cost[0], next.cost[1], lv == 0 ? PluginResponse.PurchaseAction.Action_BuyCounsellor : PluginResponse.PurchaseAction.Action_CounsellorLevelUp))
        {
            GameData.SetCounsellorLv(m_id, lv + 1);
            Reflesh();
            SingletonWindow<MainWindow>.Instance.player.RefleshTanhao();
        }
    }

    private void OnClickShare(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_OtherShare;
        PluginRequest.Instance.OnWechatShare(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(100).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    /// <summary>
    /// The bundle bought: its items are granted and the buy goes on.
    /// </summary>
    public void RewardForBuyCounsellor(ConfigPurchaseData data)
    {
        // The bundle's items are added before Buy retries, which reuses the m_id stored by
        // OnClickBuy.
        GameData.AddItem(ConfigReader.ToItems(data.items));
        Buy();
    }

    public void RewardForCounsellorLevelUp(ConfigPurchaseData data)
    {
        // A level-up bundle is handled like a buy bundle, because Buy rereads the level to pick
        // its action.
        RewardForBuyCounsellor(data);
    }

    public void RewardForShareSuc()
    {
        // Reflesh runs after the reward so the share marker reflects the share just counted.
        ShareWindow.RewardForOtherShare();
        Reflesh();
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
