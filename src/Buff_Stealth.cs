/*
 * Drops player opacity to 0.2 while active and restores 1 at end; Buff_God leaves opacity to this
 * buff.
 */
using UnityEngine;

public class Buff_Stealth : Buff
{
    public Buff_Stealth(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.SetTransparent(0.2f);
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.SetTransparent(1);
    }
}
