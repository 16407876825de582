/*
 * Sets KupaoData's added shield time to this buff's value while it runs, and resets it to 0 when
 * it ends.
 */
using UnityEngine;

public class Buff_ShieldTimeAdd : Buff
{
    public Buff_ShieldTimeAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.shieldTimeAdd = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.shieldTimeAdd = 0;
    }
}
