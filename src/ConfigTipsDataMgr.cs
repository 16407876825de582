/*
 * Indexes the Tips table by id on the first Get; an unknown id returns null, and a duplicated id
 * keeps its later row because ToDict overwrites.
 */
using System.Collections.Generic;

public class ConfigTipsDataMgr
{
    private static Dictionary<int, ConfigTipsData> m_datas;

    public static ConfigTipsData Get(int id)
    {
        if (m_datas == null)
            m_datas = ConfigReader.ToDict(ConfigReader.Load<ConfigTipsData>("Tips"), d => d.id);

        ConfigTipsData data;
        m_datas.TryGetValue(id, out data);
        return data;
    }
}
