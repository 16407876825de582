using System.Collections.Generic;

/// <summary>
/// A purchase through the phone's billing: price in cents of price_type (1: yuan), the shop tab
/// (type, main_type) and what it grants (items: pairs id|num). quota 1 limits it to one buy, 2 to
/// one a day, 0 none.
/// </summary>
public class ConfigPurchaseData
{
    public class GiftItem
    {
        public int base_id;
        public int num;
    }

    public int id;
    public string name;
    public string desc;
    public string app_product_id;
    public int price;
    public int price_type;
    public int quota;
    public ConfigPurchaseDataMgr.PurchaseType type;
    public ConfigPurchaseDataMgr.PurchaseMainType main_type;
    public int[] items;

    private List<GiftItem> m_giftItems;

    public List<GiftItem> GetGiftItems()
    {
        if (m_giftItems == null)
        {
            m_giftItems = new List<GiftItem>();
            for (int i = 0; i + 1 < items.Length; i += 2)
                m_giftItems.Add(new GiftItem { base_id = items[i], num = items[i + 1] });
        }
        return m_giftItems;
    }

    public int GetFirstItemId()
    {
        return GetGiftItems().Count > 0 ? GetGiftItems()[0].base_id : 0;
    }

    public int GetFirstItemNum()
    {
        return GetGiftItems().Count > 0 ? GetGiftItems()[0].num : 0;
    }
}
