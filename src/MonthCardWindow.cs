/*
 * Shows the welfare card's buy and daily-reward buttons from GameData.globalData, where
 * monthcard_flag 1 means bought. Buying goes through ShopWindow.Buy with Action_MonthCardReward,
 * and ReviveForPurchase sets the flag and refreshes. Claiming stamps the time and grants the
 * card's items. The reward button shows again once GameMgr.DiffDay finds a later day than that
 * stamp.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The welfare card: bought once through billing, then its items can be taken once a day.
/// </summary>
public class MonthCardWindow : SingletonWindow<MonthCardWindow>
{
    private const int CardId = 40070410;

    private GameObject m_btnBuy;
    private GameObject m_btnReward;

    public MonthCardWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "MonthCardWindow"; } }

    public void ReviveForPurchase(ConfigPurchaseData data)
    {
        GameData.globalData.monthcard_flag = 1;
        Reflesh();
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_btnBuy = Find("AnchorCenter/btn_buy");
        m_btnReward = Find("AnchorCenter/btn_reward");
        // The button shows the configured price divided by 100.
        Find<UILabel>("AnchorCenter/btn_buy/Label").text = string.Format("￥{0}", ConfigPurchaseDataMgr.Get(CardId).price / 100);
        Register(m_btnBuy).onClick = OnClickBuy;
        Register(m_btnReward).onClick = OnClickReward;
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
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
        // Both buttons are derived from saved data on every refresh, so they cannot both stay
        // visible once the card is bought and the day's claim is available.
        m_btnBuy.SetActive(GameData.globalData.monthcard_flag != 1);
        m_btnReward.SetActive(GameData.globalData.monthcard_flag == 1 && GameMgr.DiffDay(GameData.globalData.monthcard_reward_timestamp) > 0);
        // Keeps the main menu's top-right buttons in step with the card; this does nothing while
        // the main menu is closed.
        MainWindow.RefleshBtnsTR();
    }

    private void OnClickBuy(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ShopWindow.Buy(ConfigPurchaseDataMgr.Get(CardId), PluginResponse.PurchaseAction.Action_MonthCardReward);
    }

    private void OnClickReward(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // The stamp is written before Reflesh, so the reward button hides at once and a second tap
        // that day is not possible.
        GameData.globalData.monthcard_reward_timestamp = (int)Clock.Instance.seconds;
        List<ItemData> reward = ConfigReader.ToItems(ConfigPurchaseDataMgr.Get(CardId).items);
        GameData.AddItem(reward);
        SingletonWindow<RewardWindow>.Instance.Open(reward, ConfigMultilingualDataMgr.Get(22).value);
        Reflesh();
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
