/// <summary>
/// A buff; its id is type * 100 + level (Buff.Types). overlap is a Buff.OverlapFlags value,
/// effect_pos a Buff.EffectPosTypes value (0: no effect), end_buffs start when it ends.
/// </summary>
public class ConfigBuffData
{
    public int id;
    public string desc;
    public string icon;
    public float value;
    public float duration;
    public int overlap;
    public int flags;
    public int soundId;
    public int voice;
    public string effect;
    public int effect_pos;
    public string camera_effect;
    public int[] end_buffs;
}
