/*
 * Loads the Counsellor table on the first call and caches it. GetAll hands out that cached list
 * itself, and Get searches it linearly for the row matching both id and level.
 */
using System.Collections.Generic;

public class ConfigCounsellorDataMgr
{
    private static List<ConfigCounsellorData> m_list;

    public static List<ConfigCounsellorData> GetAll()
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigCounsellorData>("Counsellor");
        return m_list;
    }

    /// <summary>
    /// Null past the counsellor's highest level.
    /// </summary>
    public static ConfigCounsellorData Get(int id, int lv)
    {
        return GetAll().Find(d => d.id == id && d.lv == lv);
    }
}
