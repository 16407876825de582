using UnityEngine;

public class Buff_ExtraHp : Buff
{
    public Buff_ExtraHp(int buffId)
        : base(buffId)
    {
    }

    private int m_add;

    /// <summary>
    /// Raises the most hp and the hp while it lasts; on end hp above the most falls back to it.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        m_add = Amount();
        Player.Instance.playerInfo.hp += m_add;
        Player.Instance.AddHp(m_add);
    }

    protected virtual int Amount()
    {
        return (int)value;
    }

    protected override void OnEnd()
    {
        base.OnEnd();
        Player.Instance.playerInfo.hp -= m_add;
        Player.Instance.AddHp(Mathf.Min(Player.Instance.playerInfo.hp - Player.Instance.hp, 0));
    }
}
