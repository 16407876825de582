using UnityEngine;

public class Buff_HpAdd : Buff
{
    public Buff_HpAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.AddHp((int)value);
    }
}
