/*
 * Loads the PlayerLv table on first use and finds a hero's row for a level by linear search.
 * GetMaxLv scans every row of the hero for its highest lv.
 */
using System.Collections.Generic;

public class ConfigPlayerLvDataMgr
{
    private static List<ConfigPlayerLvData> m_list;

    private static List<ConfigPlayerLvData> List
    {
        get
        {
            if (m_list == null)
                m_list = ConfigReader.Load<ConfigPlayerLvData>("PlayerLv");
            return m_list;
        }
    }

    /// <summary>
    /// A level of 0 or below stands for the hero's highest level.
    /// </summary>
    public static ConfigPlayerLvData GetData(int playerId, int lv)
    {
        // For example, a hero with rows for levels 1 to 5 asked for level 0 gets its level 5 row.
        if (lv <= 0)
            lv = GetMaxLv(playerId);
        return List.Find(d => d.player_id == playerId && d.lv == lv);
    }

    public static int GetMaxLv(int playerId)
    {
        int max = 0;
        for (int i = 0; i < List.Count; ++i)
        {
            if (List[i].player_id == playerId && List[i].lv > max)
                max = List[i].lv;
        }
        // 0 when the hero has no rows, in which case GetData finds nothing and returns null.
        return max;
    }
}
