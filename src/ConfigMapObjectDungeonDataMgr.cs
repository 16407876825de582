/*
 * Loads the MapObjectDungeon table on first use and returns a new list of the rows matching both
 * group and scheme, empty when none match.
 */
using System.Collections.Generic;

/// <summary>
/// Map objects of dungeon (task) runs.
/// </summary>
public class ConfigMapObjectDungeonDataMgr
{
    private static List<ConfigMapObjectData> m_list;

    public static List<ConfigMapObjectData> GetMapObjectDataList(int group, int scheme)
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigMapObjectData>("MapObjectDungeon");
        return m_list.FindAll(d => d.group == group && d.scheme == scheme);
    }
}
