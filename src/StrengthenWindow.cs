using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Strengthens the start props level by level up to their highest, each level paid in gold (short:
/// the gold bundle offer, whose purchase finishes it). The one-key purchase sets them all to max.
/// </summary>
public class StrengthenWindow : SingletonWindow<StrengthenWindow>
{
    // The prop whose purchase is on its way.
    private int m_propId;
    private Dictionary<int, GameObject> m_items = new Dictionary<int, GameObject>();

    public StrengthenWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "StrengthenWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        foreach (int id in ConfigStrengthenDataMgr.StrengthenPropIdList)
            m_items.Add(id, Utils.AddRow(Wnd, "Prop_" + id, ConfigItemDataMgr.Get(id).name, "btn_strengthen", OnClickStrengthen));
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
            int lv = GameData.GetPropStrengthenLv(pair.Key);
            ConfigStrengthenData next = ConfigStrengthenDataMgr.Get(pair.Key, lv + 1);
            Utils.Find<UILabel>(pair.Value, "lv").text = lv.ToString();
            Utils.Find<UILabel>(pair.Value, "price").text = next == null ? ConfigMultilingualDataMgr.Get(63).value : next.price.ToString();
            Utils.Find(pair.Value, "btn_strengthen").SetActive(next != null);
        }
    }

    private void OnClickStrengthen(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        m_propId = int.Parse(go.transform.parent.name.Split('_')[1]);
        Strengthen();
    }

    private void Strengthen()
    {
        int lv = GameData.GetPropStrengthenLv(m_propId);
        if (Payment.Pay(2, ConfigStrengthenDataMgr.Get(m_propId, lv + 1).price, PluginResponse.PurchaseAction.Action_Strengthen))
        {
            GameData.SetPropStrengthenData(m_propId, lv + 1);
            Reflesh();
            SingletonWindow<MainWindow>.Instance.player.RefleshTanhao();
        }
    }

    /// <summary>
    /// True when the gold held pays the next level of a prop.
    /// </summary>
    public static bool CanPayNextStrengthen()
    {
        foreach (int propId in ConfigStrengthenDataMgr.StrengthenPropIdList)
        {
            ConfigStrengthenData next = ConfigStrengthenDataMgr.Get(propId, GameData.GetPropStrengthenLv(propId) + 1);
            if (next != null && GameData.gold >= next.price)
                return true;
        }
        return false;
    }

    public static bool IsAllMax()
    {
        foreach (int propId in ConfigStrengthenDataMgr.StrengthenPropIdList)
        {
            if (GameData.GetPropStrengthenLv(propId) < ConfigStrengthenDataMgr.GetMaxStrengthenLv(propId))
                return false;
        }
        return true;
    }

    public static void RewardForStrengthenAllSuc(ConfigPurchaseData data)
    {
        foreach (int propId in ConfigStrengthenDataMgr.StrengthenPropIdList)
            GameData.SetPropStrengthenData(propId, ConfigStrengthenDataMgr.GetMaxStrengthenLv(propId));
    }

    /// <summary>
    /// The gold bundle bought: its items are granted and the strengthening goes on.
    /// </summary>
    public void RewardForPurchase(ConfigPurchaseData data)
    {
        GameData.AddItem(ConfigReader.ToItems(data.items));
        Strengthen();
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
