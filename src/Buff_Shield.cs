/*
 * Adds one shield to the player at start and removes it at end; the duration is extended by
 * shieldTimeAdd.
 */
using UnityEngine;

public class Buff_Shield : Buff
{
    public Buff_Shield(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.AddShield(1);
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.AddShield(-1);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Ends early once the player has no shield; the isEnd check keeps End from running twice
        // when base.OnUpdate has just ended the buff.
        if (!Player.Instance.hasShield && !isEnd)
            End();
    }

    protected override float DurationAdd()
    {
        return Singleton<KupaoData>.Instance.buffParms.shieldTimeAdd;
    }
}
