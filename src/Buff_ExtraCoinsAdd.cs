/*
 * Sets KupaoData's shared extra-coin bonus to this buff's value while it runs, and resets it to 0
 * when it ends.
 */
using UnityEngine;

public class Buff_ExtraCoinsAdd : Buff
{
    public Buff_ExtraCoinsAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.extraCoinsAdd = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.extraCoinsAdd = 0;
    }
}
