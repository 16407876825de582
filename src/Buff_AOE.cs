using UnityEngine;

/// <summary>
/// Hits every monster within value metres ahead of the runner at once.
/// </summary>
public class Buff_AOE : Buff
{
    public Buff_AOE(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        float z = Player.Instance.cachedTr.position.z;
        LayerDefine.Instance.LoopItems(item =>
        {
            MonsterAi monster = item.GetComponent<MonsterAi>();
            float d = item.cachedTr.position.z - z;
            if (monster != null && !monster.isRunaway && !monster.isDie && d >= 0 && d <= value)
                Player.Instance.Hit(monster);
            return false;
        });
    }
}
