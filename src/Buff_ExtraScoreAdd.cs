/*
 * Sets KupaoData's shared extra-score bonus to this buff's value while it runs, and resets it to 0
 * when it ends.
 */
using UnityEngine;

public class Buff_ExtraScoreAdd : Buff
{
    public Buff_ExtraScoreAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.extraScoreAdd = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.extraScoreAdd = 0;
    }
}
