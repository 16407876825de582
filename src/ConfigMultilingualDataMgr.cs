/*
 * Loads the Multilingual table once into a list and an id dictionary. Get looks up through the
 * dictionary, while GetByKey scans the list for the first row with an equal key.
 */
using System.Collections.Generic;

public class ConfigMultilingualDataMgr
{
    private static List<ConfigMultilingualData> m_list;
    private static Dictionary<int, ConfigMultilingualData> m_datas;

    public static ConfigMultilingualData Get(int id)
    {
        Load();
        ConfigMultilingualData data;
        m_datas.TryGetValue(id, out data);
        return data;
    }

    public static ConfigMultilingualData GetByKey(string key)
    {
        Load();
        // Null when no row has this key.
        return m_list.Find(d => d.key == key);
    }

    private static void Load()
    {
        if (m_list != null)
            return;
        m_list = ConfigReader.Load<ConfigMultilingualData>("Multilingual");
        m_datas = ConfigReader.ToDict(m_list, d => d.id);
    }
}
