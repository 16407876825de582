using UnityEngine;

public class Buff_HeroHpAdd : Buff_ExtraHp
{
    public Buff_HeroHpAdd(int buffId)
        : base(buffId)
    {
    }

    /// <summary>
    /// A share of the hero's most hp: value 0.2 with 10 gives 2.
    /// </summary>
    protected override int Amount()
    {
        return (int)(Player.Instance.playerInfo.hp * value);
    }
}
