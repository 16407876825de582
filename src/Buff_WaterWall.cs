using UnityEngine;

/// <summary>
/// While it lasts, the obstacles that come within value metres ahead of the runner are swept away.
/// </summary>
public class Buff_WaterWall : Buff_ObstacleConverter
{
    public Buff_WaterWall(int buffId)
        : base(buffId)
    {
    }

    protected override void Convert(Item item)
    {
        item.Remove();
    }
}
