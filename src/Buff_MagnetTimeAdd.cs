/*
 * Sets KupaoData's added magnet time to this buff's value while it runs, and resets it to 0 when
 * it ends.
 */
using UnityEngine;

public class Buff_MagnetTimeAdd : Buff
{
    public Buff_MagnetTimeAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.magnetTimeAdd = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.magnetTimeAdd = 0;
    }
}
