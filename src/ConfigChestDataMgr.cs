/*
 * Loads the Chest table into a dictionary keyed by id on the first lookup; Get returns null for an
 * unknown id.
 */
using System.Collections.Generic;

public class ConfigChestDataMgr
{
    private static Dictionary<int, ConfigChestData> m_datas;

    public static ConfigChestData Get(int id)
    {
        if (m_datas == null)
            m_datas = ConfigReader.ToDict(ConfigReader.Load<ConfigChestData>("Chest"), d => d.id);

        ConfigChestData data;
        m_datas.TryGetValue(id, out data);
        return data;
    }
}
