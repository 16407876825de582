/*
 * Sets KupaoData's third score ratio to this buff's value while it runs, and restores the neutral
 * ratio 1 when it ends.
 */
using UnityEngine;

public class Buff_ScoreAdd3 : Buff
{
    public Buff_ScoreAdd3(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.scoreRatio3 = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.scoreRatio3 = 1.0f;
    }
}
