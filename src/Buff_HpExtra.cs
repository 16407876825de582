using UnityEngine;

public class Buff_HpExtra : Buff
{
    public Buff_HpExtra(int buffId)
        : base(buffId)
    {
    }

    /// <summary>
    /// Raises the most hp and the hp for the rest of the run.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.playerInfo.hp += (int)value;
        Player.Instance.AddHp((int)value);
    }
}
