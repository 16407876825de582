/// <summary>
/// A hero's skill at a hero level; the id is skill type * 100 + skill_lv. type 1 is cast by hand,
/// 0 by itself. buff_flags 0 gives every buff, 1 one at random.
/// </summary>
public class ConfigSkillData
{
    public int id;
    public int job;
    public int lv;
    public int skill_lv;
    public string name;
    public string icon;
    public int type;
    public int[] buffs;
    public int buff_flags;
    public float duration;
    public float cooldown;
    public string effect;
    public int snd;
}
