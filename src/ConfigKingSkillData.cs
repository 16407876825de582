/// <summary>
/// A king skill level: type 1 adds gold percent, type 2 score percent at a dungeon result.
/// </summary>
public class ConfigKingSkillData
{
    public int type;
    public int lv;
    public int gold;
    public int score;
    public int exp;
}
