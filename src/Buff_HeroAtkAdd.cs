using UnityEngine;

/// <summary>
/// Raises the hero's attack by a share of it while it lasts: value 0.2 with 100 gives 20.
/// </summary>
public class Buff_HeroAtkAdd : Buff
{
    private int m_add;

    public Buff_HeroAtkAdd(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_add = (int)(Player.Instance.playerInfo.atk * value);
        Player.Instance.playerInfo.atk += m_add;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.playerInfo.atk -= m_add;
    }
}
