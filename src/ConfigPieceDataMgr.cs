/*
 * Loads the Piece table on first use and returns a new list of a group's pieces, in table order.
 */
using System.Collections.Generic;

public class ConfigPieceDataMgr
{
    private static List<ConfigPieceData> m_list;

    public static List<ConfigPieceData> GetByGroup(int group)
    {
        if (m_list == null)
            m_list = ConfigReader.Load<ConfigPieceData>("Piece");
        return m_list.FindAll(d => d.group == group);
    }
}
