/*
 * Serves strengthen levels and prices from the Strengthen table. Every public member calls Load
 * first, which reads the rows once and, in the same pass, collects the distinct prop ids in
 * first-seen order; later calls reuse both lists.
 */
using System.Collections.Generic;

public class ConfigStrengthenDataMgr
{
    private static List<ConfigStrengthenData> m_list;
    private static List<int> m_propIds;

    /// <summary>
    /// The props that can be strengthened, in table order.
    /// </summary>
    public static List<int> StrengthenPropIdList
    {
        get
        {
            Load();
            return m_propIds;
        }
    }

    public static int GetStrengthenDataCount()
    {
        return StrengthenPropIdList.Count;
    }

    public static int GetMaxStrengthenLv(int propId)
    {
        Load();
        // A prop with no rows yields 0; rows (5,1), (5,3), (5,2) give 3 for prop 5, since the
        // highest lv wins whatever the row order.
        int max = 0;
        for (int i = 0; i < m_list.Count; ++i)
        {
            if (m_list[i].prop_id == propId && m_list[i].lv > max)
                max = m_list[i].lv;
        }
        return max;
    }

    /// <summary>
    /// Null past the prop's highest level.
    /// </summary>
    public static ConfigStrengthenData Get(int propId, int lv)
    {
        Load();
        return m_list.Find(d => d.prop_id == propId && d.lv == lv);
    }

    private static void Load()
    {
        // m_list doubles as the loaded flag, and m_propIds is built only right after it, so the
        // two are always filled together.
        if (m_list != null)
            return;
        m_list = ConfigReader.Load<ConfigStrengthenData>("Strengthen");
        m_propIds = new List<int>();
        for (int i = 0; i < m_list.Count; ++i)
        {
            if (!m_propIds.Contains(m_list[i].prop_id))
                m_propIds.Add(m_list[i].prop_id);
        }
    }
}
