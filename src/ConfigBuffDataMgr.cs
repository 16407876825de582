/*
 * Loads the Buff table into a dictionary keyed by id on the first lookup; Get returns null for an
 * unknown id.
 */
using System.Collections.Generic;

public class ConfigBuffDataMgr
{
    private static Dictionary<int, ConfigBuffData> m_datas;

    public static ConfigBuffData Get(int id)
    {
        if (m_datas == null)
            m_datas = ConfigReader.ToDict(ConfigReader.Load<ConfigBuffData>("Buff"), d => d.id);

        ConfigBuffData data;
        m_datas.TryGetValue(id, out data);
        return data;
    }
}
