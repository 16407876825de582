/*
 * Adds the layered value to settlementScoreAdd once at start; nothing removes it at end.
 */
using UnityEngine;

public class Buff_SettlementScoreAdd : Buff
{
    public Buff_SettlementScoreAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.settlementScoreAdd += value;
    }
}
