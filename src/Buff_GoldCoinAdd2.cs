/*
 * Sets KupaoData's second coin ratio to this buff's value while it runs, and restores the neutral
 * ratio 1 when it ends.
 */
using UnityEngine;

public class Buff_GoldCoinAdd2 : Buff
{
    public Buff_GoldCoinAdd2(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.coinsRatio2 = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.coinsRatio2 = 1.0f;
    }
}
