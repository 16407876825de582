using UnityEngine;

/// <summary>
/// Raises the hero's defence by a share of it while it lasts: value 0.2 with 50 gives 10.
/// </summary>
public class Buff_HeroDefAdd : Buff
{
    private int m_add;

    public Buff_HeroDefAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_add = (int)(Player.Instance.playerInfo.def * value);
        Player.Instance.playerInfo.def += m_add;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.playerInfo.def -= m_add;
    }
}
