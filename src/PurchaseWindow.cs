/*
 * Lists the purchases of one main type that ShopWindow.CanBuy still allows, and offers a free
 * chest for watching a rewarded video. Row building, buying and granting are ShopWindow's static
 * helpers, so these rows follow the shop's quota rules. Each row is named by its purchase id, and
 * a click parses that name back to the purchase. After a purchase or a free-box result, Reflesh
 * rebuilds the rows and the free-box button, so a spent quota removes its row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The purchases of one main type, bought through billing, and a free silver chest's reward for
/// watching a video while the day's ads allow.
/// </summary>
public class PurchaseWindow : SingletonWindow<PurchaseWindow>
{
    /// <summary>
    /// The chest whose reward list the free box grants.
    /// </summary>
    private const int FreeBoxChestId = 1001;

    private GameObject m_itemTemplate;
    private List<GameObject> m_cells = new List<GameObject>();
    private GameObject m_btnFreeBox;
    private ConfigPurchaseDataMgr.PurchaseMainType m_mainType;

    public PurchaseWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "PurchaseWindow"; } }

    public void OpenByMainType(ConfigPurchaseDataMgr.PurchaseMainType mainType)
    {
        m_mainType = mainType;
        // Rows are built before Open, from the current main type.
        Reflesh();
        Open();
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        ShopWindow.Grant(data);
        Reflesh();
    }

    public void RewardForFreeBox()
    {
        // Called before Reflesh, so the button check at the end of this method sees the updated ad
        // state.
        GameData.globalData.RefleshAdForBoxFree();
        List<ItemData> reward = ConfigChestDataMgr.Get(FreeBoxChestId).GetRewardList();
        // Granted here; RewardWindow.Open with a list only shows it.
        GameData.AddItem(reward);
        SingletonWindow<RewardWindow>.Instance.Open(reward, ConfigMultilingualDataMgr.Get(22).value);
        Reflesh();
        MainWindow.RefleshBtnsTR();
    }

    public void RewardForFreeBoxFail()
    {
        // Only refreshes the rows and the button; no reward is granted.
        Reflesh();
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_itemTemplate = Find("AnchorCenter/grid/Item");
        m_itemTemplate.SetActive(false);
        m_btnFreeBox = Find("AnchorCenter/btn_freebox");
        Register(m_btnFreeBox).onClick = OnClickFreeBox;
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
    }

    private void Reflesh()
    {
        // The lambda reads m_mainType, so the main type set by OpenByMainType picks the rows.
        ShopWindow.ShowRows(m_itemTemplate, m_cells, ConfigPurchaseDataMgr.FindAll(d => d.main_type == m_mainType && ShopWindow.CanBuy(d)), OnClickBuy);
        m_btnFreeBox.SetActive(GameData.globalData.CanAdForBoxFree());
    }

    private void OnClickBuy(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ShopWindow.Buy(ConfigPurchaseDataMgr.Get(int.Parse(go.name)), PluginResponse.PurchaseAction.Action_Purchase);
    }

    private void OnClickFreeBox(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // Marks the pending ad reward as the free box before the video is requested.
        PluginResponse.Instance.curAdRewardType = PluginResponse.AdRewardType.Type_FreeBox;
        PluginRequest.Instance.OnShowReward();
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
