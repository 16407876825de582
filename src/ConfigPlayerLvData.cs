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
}
