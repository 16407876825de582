using UnityEngine;

public class Buff_Revive : Buff
{
    public Buff_Revive(int buffId)
        : base(buffId)
    {
    }

    /// <summary>
    /// Revives the runner once, in place of the revive dialog, when its hp reaches 0.
    /// </summary>
    public override void OnUpdate()
    {
        base.OnUpdate();
        if (!isEnd && Player.Instance.hp <= 0)
        {
            Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().ReviveContinuePlay();
            End();
        }
    }
}
