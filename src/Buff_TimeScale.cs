/*
 * Sets Unity's global time scale to the buff's value on start and back to 1 on end.
 */
using UnityEngine;

public class Buff_TimeScale : Buff
{
    public Buff_TimeScale(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Time.timeScale = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Time.timeScale = 1.0f;
    }
}
