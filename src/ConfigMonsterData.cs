/// <summary>
/// A monster, found by the item it is placed as. Ranges are in metres, attack_time is the point of
/// the attack clip (0..1) where the hit lands.
/// </summary>
public class ConfigMonsterData
{
    public int item_id;
    public int hp;
    public int damage;
    public int defense;
    public float warn_range;
    public float attack_range;
    public float attack_time;
    public int snd_attack;
    public int snd_hurt;
    public int snd_die;
    public string effect_hurt;
    public string effect_die;
}
