using UnityEngine;

/// <summary>
/// While it lasts, the obstacles that come within value metres ahead of the runner turn into coins.
/// </summary>
public class Buff_ObstacleConverter : Buff_ScenePropConverter
{
    public Buff_ObstacleConverter(int buffId)
        : base(buffId)
    {
    }

    protected override bool IsConverted(ConfigItemData cid)
    {
        return cid.type == ItemDef.Types.Obstacle;
    }
}
