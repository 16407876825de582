/*
 * Sets Player.speedRatio2 to the layered value at start and back to 1.0 at end.
 */
using UnityEngine;

public class Buff_Accel : Buff
{
    public Buff_Accel(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.speedRatio2 = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.speedRatio2 = 1.0f;
    }
}
