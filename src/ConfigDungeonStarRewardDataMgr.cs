/*
 * Loads the star-reward tiers on first use, sorted by ascending lv so that GetAll lists them from
 * the lowest tier up. GetCount is the number of tiers.
 */
using System.Collections.Generic;

public class ConfigDungeonStarRewardDataMgr
{
    private static List<ConfigDungeonStarRewardData> m_list;

    public static List<ConfigDungeonStarRewardData> GetAll()
    {
        if (m_list == null)
        {
            m_list = ConfigReader.Load<ConfigDungeonStarRewardData>("DungeonStarReward");
            m_list.Sort((a, b) => a.lv.CompareTo(b.lv));
        }
        return m_list;
    }

    public static ConfigDungeonStarRewardData Get(int lv)
    {
        return GetAll().Find(d => d.lv == lv);
    }

    public static int GetCount()
    {
        return GetAll().Count;
    }
}
