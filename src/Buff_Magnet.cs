/*
 * Each frame marks attractable items at or ahead of the player within 20 units of z as attracted;
 * DurationAdd extends the buff by the shared magnetTimeAdd.
 */
using UnityEngine;
using DG.Tweening;

public class Buff_Magnet : Buff
{
    public Buff_Magnet(int buffId)
        : base(buffId)
    {
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        LayerDefine.Instance.LoopItems(item =>
        {
            // Items that do not match the config flags, or are already attracted, are skipped.
            if (!item.IsAttract(m_data.flags) || item.isAttracted)
                return false;

            Vector3 p1 = item.transform.position;
            Vector3 p2 = Player.Instance.cachedTr.position;
            if (p1.z < p2.z)
                return false;

            // Example: with the player at z 100, an item at z 115 is marked but one at 125 not
            // yet; one at z 95 is behind and skipped.
            if (Mathf.Abs(p1.z - p2.z) <= 20)
                item.isAttracted = true;
            return false;
        });
    }

    protected override float DurationAdd()
    {
        return Singleton<KupaoData>.Instance.buffParms.magnetTimeAdd;
    }
}
