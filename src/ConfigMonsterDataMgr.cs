/*
 * Keys the Monster table by item_id on the first lookup; GetByItemId logs an error and returns
 * null when the item has no monster row.
 */
using System.Collections.Generic;

public class ConfigMonsterDataMgr
{
    private static Dictionary<int, ConfigMonsterData> m_datas;

    public static ConfigMonsterData GetByItemId(int itemId)
    {
        if (m_datas == null)
            m_datas = ConfigReader.ToDict(ConfigReader.Load<ConfigMonsterData>("Monster"), d => d.item_id);

        ConfigMonsterData data;
        if (!m_datas.TryGetValue(itemId, out data))
            Logger.Error("No monster for item {0}", itemId);
        return data;
    }
}
