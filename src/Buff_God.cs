/*
 * Makes the player's opacity pulse while active unless a Stealth buff is present, and on end
 * restores full opacity only if no Stealth buff remains.
 */
using UnityEngine;

// 无敌（无敌、闪避、透明）
public class Buff_God : Buff
{
    public Buff_God(int buffId)
        : base(buffId)
    {
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        if (!Player.Instance.HasBuffs(Types.Stealth))
            Player.Instance.SetTransparent(1.0f);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (isEnd)
            return;
        // Opacity cycles once per second between 0.2 (sin = 1) and 0.2 + 2/2.5 = 1.0 (sin = −1).
        float v = 0.2f + (1.0f - Mathf.Sin(Time.time * Mathf.PI * 2)) / 2.5f;
        if (!Player.Instance.HasBuffs(Types.Stealth))
            Player.Instance.SetTransparent(v);
    }
}
