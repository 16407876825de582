using System.Collections.Generic;

public class ConfigItemShopDataMgr
{
    private static List<ConfigItemShopData> m_list;

    /// <summary>
    /// The start items sold before a run of mode, in table order.
    /// </summary>
    public static List<ConfigItemShopData> GetFlyAwayItemsList(IKupaoMode.Types mode)
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigItemShopData>("ItemShop");
        return m_list.FindAll(d => d.mode == mode);
    }
}
