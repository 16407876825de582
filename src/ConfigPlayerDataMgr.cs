/*
 * Keys the Player table by id on the first lookup; IsPlayer is true for any id found in it.
 */
using System.Collections.Generic;

public class ConfigPlayerDataMgr
{
    private static Dictionary<int, ConfigPlayerData> m_datas;

    public static ConfigPlayerData Get(int id)
    {
        if (m_datas == null)
            m_datas = ConfigReader.ToDict(ConfigReader.Load<ConfigPlayerData>("Player"), d => d.id);

        ConfigPlayerData data;
        m_datas.TryGetValue(id, out data);
        return data;
    }

    public static bool IsPlayer(int id)
    {
        return Get(id) != null;
    }

    public static bool IsHero(int id)
    {
        // A hero also needs an id in 10001..10007, so an id outside that range is not a hero even
        // when the table has it.
        return id >= 10001 && id <= 10007 && IsPlayer(id);
    }
}
