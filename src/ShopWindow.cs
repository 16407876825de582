using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop: a tab per purchase type (diamond, gold, stamina), a row per purchase of that type
/// still within its quota; a row is bought through billing.
/// </summary>
public class ShopWindow : SingletonWindow<ShopWindow>
{
    private static readonly ConfigPurchaseDataMgr.PurchaseType[] Tabs = { ConfigPurchaseDataMgr.PurchaseType.Diamond, ConfigPurchaseDataMgr.PurchaseType.Gold, ConfigPurchaseDataMgr.PurchaseType.Tili };

    private ConfigPurchaseDataMgr.PurchaseType m_type;
    private Action m_onClose;
    private GameObject m_itemTemplate;
    private List<GameObject> m_cells = new List<GameObject>();

    public ShopWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "ShopWindow"; } }

    public void OpenByType(ConfigPurchaseDataMgr.PurchaseType type, Action onClose = null, bool withAnim = true)
    {
        m_onClose = onClose;
        SwitchToType(type);
        Open();
    }

    public void SwitchToType(ConfigPurchaseDataMgr.PurchaseType type)
    {
        m_type = type;
        ShowRows(m_itemTemplate, m_cells, ConfigPurchaseDataMgr.FindAll(d => d.type == type && CanBuy(d)), OnClickBuy);
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        Grant(data);
        SwitchToType(m_type);
    }

    /// <summary>
    /// Grants a paid purchase through the reward window, unlocks infinite stamina for its packs
    /// and records the buy.
    /// </summary>
    public static void Grant(ConfigPurchaseData data)
    {
        ConfigPurchaseDataMgr.CurPurchaseData = data;
        SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypePurchase, null, ConfigMultilingualDataMgr.Get(89).value);
        if (data.id == 40060403 || data.id == 40070407)
        {
            GameData.globalData.tili_infinite = 1;
        }
        RecordPurchase(data);
    }

    /// <summary>
    /// Counts a buy: one more on the day of the last buy, else 1 from now.
    /// </summary>
    public static void RecordPurchase(ConfigPurchaseData data)
    {
        PurchaseData record = GameData.GetPurchaseDataById(data.id);
        if (record != null && GameMgr.DiffDay(record.buy_timestamp) == 0)
            GameData.SetPurchaseData(data.id, record.buy_num + 1);
        else
            GameData.SetPurchaseData(data.id, (int)Clock.Instance.seconds, 1);
    }

    /// <summary>
    /// Quota 1: never bought yet; quota 2: not bought today; 0: always.
    /// </summary>
    public static bool CanBuy(ConfigPurchaseData data)
    {
        PurchaseData record = GameData.GetPurchaseDataById(data.id);
        if (data.quota == 0 || record == null || record.buy_num == 0)
            return true;
        return data.quota == 2 && GameMgr.DiffDay(record.buy_timestamp) > 0;
    }

    public static void Buy(ConfigPurchaseData data, PluginResponse.PurchaseAction action)
    {
        ConfigPurchaseDataMgr.CurPurchaseData = data;
        PluginResponse.Instance.purchaseAction = action;
        PluginRequest.Instance.Purchase(data, string.Empty);
    }

    /// <summary>
    /// One row per purchase, named by its id, from the inactive template: name and price in yuan.
    /// </summary>
    public static void ShowRows(GameObject template, List<GameObject> cells, List<ConfigPurchaseData> rows, UIEventListener.VoidDelegate onClick)
    {
        foreach (GameObject cell in cells)
        {
            cell.SetActive(false);
            UnityEngine.Object.Destroy(cell);
        }
        cells.Clear();
        foreach (ConfigPurchaseData data in rows)
        {
            GameObject cell = UnityEngine.Object.Instantiate(template, template.transform.parent, false);
            cell.name = data.id.ToString();
            cell.SetActive(true);
            Utils.Find<UILabel>(cell, "name").text = data.name;
            Utils.Find<UILabel>(cell, "price").text = string.Format("￥{0}", data.price / 100);
            UIEventListener.Get(cell).onClick = onClick;
            cells.Add(cell);
        }
        template.transform.parent.GetComponent<UIGrid>().enabled = true;
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_itemTemplate = Find("AnchorCenter/grid/Item");
        m_itemTemplate.SetActive(false);
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        foreach (ConfigPurchaseDataMgr.PurchaseType type in Tabs)
            Register("AnchorCenter/tab_" + type).onClick = OnClickTab;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (!active && m_onClose != null)
        {
            Action onClose = m_onClose;
            m_onClose = null;
            onClose();
        }
    }

    private void OnClickBuy(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Buy(ConfigPurchaseDataMgr.Get(int.Parse(go.name)), PluginResponse.PurchaseAction.Action_Purchase);
    }

    private void OnClickTab(GameObject go)
    {
        SwitchToType((ConfigPurchaseDataMgr.PurchaseType)Enum.Parse(typeof(ConfigPurchaseDataMgr.PurchaseType), go.name.Substring(4)));
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
