using System.Collections.Generic;

public class ConfigPurchaseBindInfoDataMgr
{
    private static List<ConfigPurchaseBindInfoData> m_list;

    /// <summary>
    /// The bundle for a shortfall of num of itemId; 0 when none covers it.
    /// </summary>
    public static int GetPurchaseId(int itemId, int num)
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigPurchaseBindInfoData>("PurchaseBindInfo");

        ConfigPurchaseBindInfoData data = m_list.Find(d => d.item_id == itemId && num >= d.min && num <= d.max);
        return data != null ? data.purchase_id : 0;
    }
}
