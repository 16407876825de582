/*
 * Sets the coin ratio to the layered value while active and back to 1.0 at end.
 */
using UnityEngine;

public class Buff_GoldCoinAdd : Buff
{
    public Buff_GoldCoinAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.coinsRatio = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.coinsRatio = 1.0f;
    }

    protected override float DurationAdd()
    {
        // With flag bit 1 set this returns 0 instead of the base extension.
        return ((this.data.flags & 1) == 0) ? base.DurationAdd() : 0;
    }
}
