/*
 * Loads the Item table once into a list and a dictionary keyed by id. Id lookups use the
 * dictionary; type and subtype lookups scan the list and take the first match.
 */
using System.Collections.Generic;

public class ConfigItemDataMgr
{
    private static List<ConfigItemData> m_list;
    private static Dictionary<int, ConfigItemData> m_datas;

    public static ConfigItemData Get(int id)
    {
        Load();
        ConfigItemData data;
        m_datas.TryGetValue(id, out data);
        return data;
    }

    public static ConfigItemData Get(ItemDef.Types type, ItemDef.SubTypes subType)
    {
        Load();
        return m_list.Find(d => d.type == type && d.sub_type == subType);
    }

    private static void Load()
    {
        // m_list serves as the loaded flag; m_datas is built from it right after loading.
        if (m_list != null)
            return;
        m_list = ConfigReader.Load<ConfigItemData>("Item");
        m_datas = ConfigReader.ToDict(m_list, d => d.id);
    }
}
