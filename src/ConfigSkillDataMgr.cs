/*
 * Looks up skill config rows, loading the Skill table through ConfigReader on the first read of
 * List and scanning it in order on each query; Get logs an error on a miss, GetByJob_Lv returns
 * null silently.
 */
using System.Collections.Generic;

public class ConfigSkillDataMgr
{
    private static List<ConfigSkillData> m_list;

    private static List<ConfigSkillData> List
    {
        get
        {
            if (m_list == null)
                m_list = ConfigReader.Load<ConfigSkillData>("Skill");
            return m_list;
        }
    }

    public static ConfigSkillData Get(int id)
    {
        ConfigSkillData data = List.Find(d => d.id == id);
        if (data == null)
            Logger.Error("Skill config is null by {0}", id);
        return data;
    }

    /// <summary>
    /// The skill of hero job at hero level lv.
    /// </summary>
    public static ConfigSkillData GetByJob_Lv(int job, int lv)
    {
        // When several rows share a job and level, the first in table order is returned.
        return List.Find(d => d.job == job && d.lv == lv);
    }
}
