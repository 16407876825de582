/*
 * Scales the player by the raw config value, not the layered value, and restores scale 1 at end.
 */
using UnityEngine;

public class Buff_Zoom : Buff
{
    public Buff_Zoom(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        Player.Instance.SetScale(m_data.value);
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.SetScale(1);
    }
}
