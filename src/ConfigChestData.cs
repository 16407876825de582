using System.Collections.Generic;

/// <summary>
/// A chest: type is the item whose icon it shows, rewards are pairs id|num.
/// </summary>
public class ConfigChestData
{
    public int id;
    public int type;
    public int[] rewards;

    public List<ItemData> GetRewardList()
    {
        return ConfigReader.ToItems(rewards);
    }
}
