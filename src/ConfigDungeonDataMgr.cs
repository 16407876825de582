/*
 * Loads the Dungeon table on first use and sorts it by ascending id, so list order is the order in
 * which dungeons follow one another.
 */
using System.Collections.Generic;

public class ConfigDungeonDataMgr
{
    private static List<ConfigDungeonData> m_list;

    private static List<ConfigDungeonData> List
    {
        get
        {
            if (m_list == null)
            {
                m_list = ConfigReader.Load<ConfigDungeonData>("Dungeon");
                // The sort makes index + 1 the next higher id: with ids 101, 102 and 105, the
                // dungeon after 102 is 105, and after 105 it stays 105.
                m_list.Sort((a, b) => a.id.CompareTo(b.id));
            }
            return m_list;
        }
    }

    public static List<ConfigDungeonData> GetAll()
    {
        return List;
    }

    public static ConfigDungeonData Get(int id)
    {
        return List.Find(d => d.id == id);
    }

    /// <summary>
    /// The dungeon after id; id itself for the last one.
    /// </summary>
    public static int GetNextDungeonId(int id)
    {
        int index = List.FindIndex(d => d.id == id);
        if (index >= 0 && index + 1 < List.Count)
            return List[index + 1].id;
        return id;
    }
}
