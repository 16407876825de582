/*
 * Loads the Task table on the first GetAll and returns that same list on every later call.
 */
using System.Collections.Generic;

public class ConfigTaskDataMgr
{
    private static List<ConfigTaskData> m_list;

    public static List<ConfigTaskData> GetAll()
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigTaskData>("Task");
        return m_list;
    }
}
