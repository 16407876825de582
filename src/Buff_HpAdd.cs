using UnityEngine;

public class Buff_HpAdd : Buff
{
    public Buff_HpAdd(int buffId)
        : base(buffId)
    {
    }

    /// <summary>
    /// Heals value hp, up to the most hp.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.AddHp(Mathf.Min((int)value, Player.Instance.playerInfo.hp - Player.Instance.hp));
    }
}
