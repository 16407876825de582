using UnityEngine;

public class Buff_HpAdd2 : Buff
{
    public Buff_HpAdd2(int buffId)
        : base(buffId)
    {
    }

    /// <summary>
    /// Heals a share of the most hp, up to it: value 0.5 with 10 hp at most gives 5.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.AddHp(Mathf.Min((int)(Player.Instance.playerInfo.hp * value), Player.Instance.playerInfo.hp - Player.Instance.hp));
    }
}
