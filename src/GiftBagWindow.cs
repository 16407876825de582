using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers one gift bag, the one CheckOpen took, bought through billing (a bag holding a hero as a
/// hero bag). Each show counts towards the gift's daily quota.
/// </summary>
public class GiftBagWindow : SingletonWindow<GiftBagWindow>
{
    /// <summary>
    /// A gift bag that the game offers by itself: the gift window shows bundle BundleId (a
    /// ConfigGiftBagUIData id) once the main hero has reached level Open_lv, at most quota times a
    /// day (0: no limit). scenes are the places it is offered by default (see
    /// ConfigGiftDefaultDataMgr).
    /// </summary>
    public class GiftDefaultData
    {
        public int Id;
        public int BundleId;
        public int Open_lv;
        public int quota;
        public string[] scenes;
    }

    private GiftDefaultData m_data;
    private Action m_onClose;
    private UILabel m_name;
    private UILabel m_desc;
    private UILabel m_price;

    public GiftBagWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "GiftBagWindow"; } }

    /// <summary>
    /// True, taking data as the gift to show, when the main hero has its opening level, it was
    /// shown fewer than quota times today and its purchase is still within its own quota.
    /// </summary>
    public bool CheckOpen(GiftDefaultData data)
    {
        if (data == null || GameData.GetPlayerLevel(GameData.globalData.heroId1) < data.Open_lv
            || (data.quota > 0 && GameData.GetGiftBagDataBuyNum(ShowKey(data)) >= data.quota)
            || !ShopWindow.CanBuy(GetPurchase(data)))
        {
            return false;
        }
        m_data = data;
        return true;
    }

    public void Open(Action onClose)
    {
        m_onClose = onClose;
        Open();
    }

    public void BuyGiftBagSuc()
    {
        ShopWindow.Grant(ConfigPurchaseDataMgr.CurPurchaseData);
    }

    /// <summary>
    /// Heroes join the team (each shown in the born window), the other items go to the stock.
    /// </summary>
    public void ReveiceForBuyPlayerBag(ConfigPurchaseData data)
    {
        List<ItemData> items = new List<ItemData>();
        foreach (ItemData item in ConfigReader.ToItems(data.items))
        {
            if (ConfigPlayerDataMgr.IsHero(item.id))
                GameData.SucceedCreatePlayer(item.id);
            else
                items.Add(item);
        }
        GameData.AddItem(items);
        SingletonWindow<RewardWindow>.Instance.Open(items, ConfigMultilingualDataMgr.Get(89).value);
        ShopWindow.RecordPurchase(data);
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_name = Find<UILabel>("AnchorCenter/lb_name");
        m_desc = Find<UILabel>("AnchorCenter/lb_desc");
        m_price = Find<UILabel>("AnchorCenter/btn_buy/Label");
        Register("AnchorCenter/btn_buy").onClick = OnClickBuy;
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            GameData.SetGiftBagDataBuyNum(ShowKey(m_data), GameData.GetGiftBagDataBuyNum(ShowKey(m_data)) + 1);
            ConfigPurchaseData data = GetPurchase(m_data);
            m_name.text = ConfigGiftBagUIDataMgr.Get(m_data.BundleId).gift_name;
            m_desc.text = data.desc;
            m_price.text = string.Format("￥{0}", data.price / 100);
        }
        else if (m_onClose != null)
        {
            Action onClose = m_onClose;
            m_onClose = null;
            onClose();
        }
    }

    private static ConfigPurchaseData GetPurchase(GiftDefaultData data)
    {
        return ConfigPurchaseDataMgr.Get(ConfigGiftBagUIDataMgr.Get(data.BundleId).purchase_id);
    }

    // Today's shows of a gift; GameMgr.DiffDay(0) numbers the days.
    private static string ShowKey(GiftDefaultData data)
    {
        return string.Format("gift{0}_{1}", data.Id, GameMgr.DiffDay(0));
    }

    private void OnClickBuy(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ConfigPurchaseData data = GetPurchase(m_data);
        bool hero = ConfigReader.ToItems(data.items).Exists(i => ConfigPlayerDataMgr.IsHero(i.id));
        ShopWindow.Buy(data, hero ? PluginResponse.PurchaseAction.Action_BuyPlayerBag : PluginResponse.PurchaseAction.Action_BuyGiftBag);
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
