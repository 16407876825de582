/*
 * Keys the InfiniteReward tiers by lv in a dictionary built on first use; Get returns null for a
 * level with no row.
 */
using System.Collections.Generic;

public class ConfigInfiniteRewardDataMgr
{
    private static Dictionary<int, ConfigInfiniteRewardData> m_datas;

    private static Dictionary<int, ConfigInfiniteRewardData> Datas
    {
        get
        {
            if (m_datas == null)
                m_datas = ConfigReader.ToDict(ConfigReader.Load<ConfigInfiniteRewardData>("InfiniteReward"), d => d.lv);
            return m_datas;
        }
    }

    public static ConfigInfiniteRewardData Get(int lv)
    {
        ConfigInfiniteRewardData data;
        Datas.TryGetValue(lv, out data);
        return data;
    }

    public static int GetCount()
    {
        // The number of distinct levels loaded, so with lv running 1..n this equals the highest
        // tier, n.
        return Datas.Count;
    }
}
