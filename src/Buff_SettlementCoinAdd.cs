/*
 * Adds the layered value to settlementCoinAdd once at start; nothing removes it at end.
 */
using UnityEngine;

public class Buff_SettlementCoinAdd : Buff
{
    public Buff_SettlementCoinAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.settlementCoinAdd += value;
    }
}
