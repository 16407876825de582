using UnityEngine;

/// <summary>
/// Adds value to the damage the runner does to monsters.
/// </summary>
public class Buff_Rage : Buff
{
    public Buff_Rage(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Singleton<KupaoData>.Instance.buffParms.rage = value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Singleton<KupaoData>.Instance.buffParms.rage = 0;
    }

    protected override float DurationAdd()
    {
        return Singleton<KupaoData>.Instance.buffParms.rageTimeAdd;
    }
}
