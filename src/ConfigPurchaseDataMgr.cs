using System.Collections.Generic;

public class ConfigPurchaseDataMgr
{
    public enum PurchaseType
    {
        None = 0,
        Diamond,
        Gold,
        Tili,
        Gift,
        MonthCard,
    }

    public enum PurchaseMainType
    {
        Main_None = 0,
        Main_Prop,
        Main_Gift,
    }

    /// <summary>
    /// The purchase on its way through billing; the response handlers read it.
    /// </summary>
    public static ConfigPurchaseData CurPurchaseData;

    private static List<ConfigPurchaseData> m_list;

    private static List<ConfigPurchaseData> List
    {
        get
        {
            if (m_list == null)
                m_list = ConfigReader.Load<ConfigPurchaseData>("Purchase");
            return m_list;
        }
    }

    public static ConfigPurchaseData Get(int id)
    {
        return List.Find(d => d.id == id);
    }

    public static List<ConfigPurchaseData> FindAll(System.Predicate<ConfigPurchaseData> match)
    {
        return List.FindAll(match);
    }

    /// <summary>
    /// The purchase sold as the store's product id; 0 when none is.
    /// </summary>
    public static int GetIdByProductId(string productId)
    {
        ConfigPurchaseData data = List.Find(d => d.app_product_id == productId);
        return data != null ? data.id : 0;
    }
}
