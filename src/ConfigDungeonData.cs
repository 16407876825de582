/// <summary>
/// A dungeon (task run): its pieces come from piece_group, it ends at length metres, and star i is
/// earned when objective i (objective_types[i] reaching objective_values[i]) is met. monster_parms
/// are hp|damage|defense multipliers for its monsters.
/// </summary>
public class ConfigDungeonData
{
    public enum ObjectiveTypes
    {
        Distance = 1,
        Score,
        Coins,
        KillMonster,
    }

    /// <summary>
    /// Multipliers of a monster's config values; all 1 outside a dungeon.
    /// </summary>
    public class MonsterParms
    {
        public float hp = 1;
        public float damage = 1;
        public float defense = 1;
    }

    public int id;
    public string name;
    public int piece_group;
    public float length;
    public int tili_cost;
    public ObjectiveTypes[] objective_types;
    public int[] objective_values;
    public float[] monster_parms;

    private MonsterParms m_monsterParms;

    public MonsterParms monsterParms
    {
        get
        {
            if (m_monsterParms == null)
            {
                m_monsterParms = new MonsterParms();
                if (monster_parms != null && monster_parms.Length >= 3)
                {
                    m_monsterParms.hp = monster_parms[0];
                    m_monsterParms.damage = monster_parms[1];
                    m_monsterParms.defense = monster_parms[2];
                }
            }
            return m_monsterParms;
        }
    }
}
