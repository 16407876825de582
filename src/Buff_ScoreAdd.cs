/*
 * Sets the score ratio to the layered value while active and back to 1.0 at end; flag bit 1 drops
 * any duration extension.
 */
using UnityEngine;

public class Buff_ScoreAdd : Buff
{
    public Buff_ScoreAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.scoreRatio = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.scoreRatio = 1.0f;
    }

    protected override float DurationAdd()
    {
        return ((this.data.flags & 1) == 0) ? base.DurationAdd() : 0;
    }
}
