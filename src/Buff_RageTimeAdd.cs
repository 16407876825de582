/*
 * Sets KupaoData's added rage time, which Buff_Rage adds to its duration, to this buff's value,
 * and resets it to 0 when it ends.
 */
using UnityEngine;

public class Buff_RageTimeAdd : Buff
{
    public Buff_RageTimeAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.rageTimeAdd = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.rageTimeAdd = 0;
    }
}
