/*
 * Loads the GiftBagUI table on first use, and every lookup is a linear search over it.
 */
using System.Collections.Generic;

public class ConfigGiftBagUIDataMgr
{
    private static List<ConfigGiftBagUIData> m_list;

    private static List<ConfigGiftBagUIData> List
    {
        get
        {
            if (m_list == null)
                m_list = ConfigReader.Load<ConfigGiftBagUIData>("GiftBagUI");
            return m_list;
        }
    }

    public static ConfigGiftBagUIData Get(int id)
    {
        return List.Find(d => d.id == id);
    }

    /// <summary>
    /// Ids of the gift bags in a main-menu slot.
    /// </summary>
    public static List<int> GetGiftsByMainWindowGifts(int slot)
    {
        // Keeps table order: slot 1 gives the ids of every row whose main_window is 1, and an
        // empty list when there are none.
        return List.FindAll(d => d.main_window == slot).ConvertAll(d => d.id);
    }
}
