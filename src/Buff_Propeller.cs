/*
 * Sets Player.speedRatio1 to the layered value while active and back to 1.0 at end; flag bit 1
 * drops any DurationAdd extension.
 */
using UnityEngine;

public class Buff_Propeller : Buff
{
    public Buff_Propeller(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.speedRatio1 = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.speedRatio1 = 1.0f;
    }

    protected override float DurationAdd()
    {
        return ((m_data.flags & 1) != 0) ? 0 : base.DurationAdd();
    }
}
