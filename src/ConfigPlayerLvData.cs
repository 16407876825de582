/// <summary>
/// A hero's stats at a level.
/// </summary>
public class ConfigPlayerLvData
{
    public int player_id;
    public int lv;
    public int attack;
    public int defense;
    public int hp;
    public int change_pay;
    // Paid to leave this level: gold id|num|prop id|num; empty at the highest level.
    public int[] cost;
}
