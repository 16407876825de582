/*
 * Shows one hero's card and levels the hero up. OpenDefault sets m_playerId, and Reflesh fills the
 * name, level, stats and cost label from the level-table row for the current level. Every level
 * change calls Reflesh again. For a level up the row's props are checked first, then its gold is
 * paid through Payment.Pay. The Purchase handlers grant the bought bundle and rerun the same
 * click, so the checks repeat against the new stock. The max button buys the highest level with
 * one purchase.
 */
using UnityEngine;

/// <summary>
/// A hero's card: its model, level and stats, and its level up, paid with gold and level-up props
/// (short: the bundle offers, whose purchases finish the level up) or bought to the highest level.
/// </summary>
public class HeroCardWindow : SingletonWindow<HeroCardWindow>
{
    /// <summary>
    /// The hero shown; OpenDefault sets it before any other method reads it.
    /// </summary>
    private int m_playerId;
    private GameObject m_finger;

    public HeroCardWindow()
        : base(WindowDef.LayerType.Panel1)
    {
    }

    public override string Bundle { get { return "HeroCardWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        m_finger = Find("AnchorB/btn_levelup/finger");
        Register("AnchorTR/btn_close").onClick = OnClickClose;
        Register("AnchorB/btn_levelup").onClick = OnClickLevelUp;
        Register("AnchorB/btn_max").onClick = OnClickMax;
    }

    public void OpenDefault(int playerId)
    {
        m_playerId = playerId;
        Open();
        // Hidden on every open, so the pointer stays only when OpenFromLevelResult turns it on
        // after calling this.
        m_finger.SetActive(false);
        MainWindow_Player.ShowSinglePlayer(playerId, go => { }, true);
        Reflesh();
    }

    /// <summary>
    /// From a dungeon result's way to get stronger: the level up button is pointed at.
    /// </summary>
    public void OpenFromLevelResult(int playerId)
    {
        OpenDefault(playerId);
        m_finger.SetActive(true);
    }

    private void Reflesh()
    {
        int lv = GameData.GetPlayerLevel(m_playerId);
        ConfigPlayerLvData data = ConfigPlayerLvDataMgr.GetData(m_playerId, lv);
        SetUILabel("AnchorCenter/lb_name", ConfigPlayerDataMgr.Get(m_playerId).name);
        SetUILabel("AnchorCenter/lb_lv", lv.ToString());
        SetUILabel("AnchorCenter/lb_attack", data.attack.ToString());
        SetUILabel("AnchorCenter/lb_defense", data.defense.ToString());
        // cost is read as gold item id, gold amount, prop item id, prop count, so a row of g, 500,
        // p, 3 shows 500/3. An empty cost marks the highest level and shows text 63 instead.
        SetUILabel("AnchorB/lb_cost", data.cost.Length > 0 ? string.Format("{0}/{1}", data.cost[1], data.cost[3]) : ConfigMultilingualDataMgr.Get(63).value);
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
        MainWindow main = SingletonWindow<MainWindow>.Instance;
        // Gives the main window back its camera and passes the redraw of every hero to
        // ShowSubWindow.
        main.SetCamera("main_camera");
        main.ShowSubWindow(false, null, main.player.RefleshAllPlayer);
    }

    private void OnClickLevelUp(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        int lv = GameData.GetPlayerLevel(m_playerId);
        int[] cost = ConfigPlayerLvDataMgr.GetData(m_playerId, lv).cost;
        if (cost.Length == 0)
        {
            // At the highest level the level-up window shows its stats.
            SingletonWindow<LevelupWindow>.Instance.ShowLevelUp(m_playerId);
            return;
        }
        // Props come before gold, so a player short of both is offered the props first; the rerun
        // after that purchase then reaches the gold.
        if (GameData.GetItemNum(cost[2]) < cost[3])
        {
            Payment.Pay(cost[2], cost[3], PluginResponse.PurchaseAction.Action_BuyLevelUpProp);
            return;
        }
        // Props are taken and the level raised by one only when Pay returns true.
        if (Payment.Pay(cost[0], cost[1], PluginResponse.PurchaseAction.Action_BuyLevelUpGold))
        {
            GameData.AddItem(cost[2], -cost[3]);
            LevelUp(lv + 1);
        }
    }

    private void LevelUp(int lv)
    {
        // Read before the set, so the level-up window gets both the old and the new level.
        int old = GameData.GetPlayerLevel(m_playerId);
        GameData.SetPlayerLevel(m_playerId, lv);
        Reflesh();
        SingletonWindow<LevelupWindow>.Instance.ShowLevelUp(m_playerId, old, lv);
    }

    private void OnClickMax(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        if (GameData.GetPlayerLevel(m_playerId) >= ConfigPlayerLvDataMgr.GetMaxLv(m_playerId))
        {
            SingletonWindow<LevelupWindow>.Instance.ShowLevelUp(m_playerId);
            return;
        }
        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(ConfigConstantDataMgr.GetInt("hero_maxlv_purchase"));
        // price is in cents and divided as integers, so 650 shows ￥ 6元.
        MessageBox.Open(data.name, data.desc, string.Format("￥ {0}元", data.price / 100), null, MessageBox.Mode.Ok,
            o => ShopWindow.Buy(data, PluginResponse.PurchaseAction.Action_LevelUpMax));
    }

    /// <summary>
    /// The gold bundle bought: its items are granted and the level up goes on.
    /// </summary>
    public void PurchaseForLevelUpGold(ConfigPurchaseData data)
    {
        GameData.AddItem(ConfigReader.ToItems(data.items));
        // Reruns the click with no button, so the checks repeat with the granted items and any
        // remaining shortfall leads to the next payment.
        OnClickLevelUp(null);
    }

    public void PurchaseForLevelUpProp(ConfigPurchaseData data)
    {
        PurchaseForLevelUpGold(data);
    }

    public void PurchaseForMaxLv(ConfigPurchaseData data)
    {
        // Jumps straight to the table's highest level, whatever the current one is.
        LevelUp(ConfigPlayerLvDataMgr.GetMaxLv(m_playerId));
    }
}
