using System.Collections.Generic;

public class ConfigBlessDataMgr
{
    private static List<ConfigBlessData> m_list;

    /// <summary>
    /// A random buff id from the item's blessings; 0 when the item has none.
    /// </summary>
    public static int GetRandomBuffIdByItemId(int itemId)
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigBlessData>("Bless");

        List<int> buffs = new List<int>();
        for (int i = 0; i < m_list.Count; ++i)
        {
            if (m_list[i].item_id == itemId)
                buffs.AddRange(m_list[i].buffs);
        }

        if (buffs.Count == 0)
        {
            Logger.Error("No blessing for item {0}", itemId);
            return 0;
        }
        return buffs[UnityEngine.Random.Range(0, buffs.Count)];
    }
}
