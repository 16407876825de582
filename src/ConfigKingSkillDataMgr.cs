using System.Collections.Generic;

public class ConfigKingSkillDataMgr
{
    private static List<ConfigKingSkillData> m_list;

    /// <summary>
    /// Null for a level the skill does not have (0: not learned).
    /// </summary>
    public static ConfigKingSkillData Get(int type, int lv)
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigKingSkillData>("KingSkill");
        return m_list.Find(d => d.type == type && d.lv == lv);
    }
}
