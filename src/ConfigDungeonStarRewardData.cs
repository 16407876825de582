using System.Collections.Generic;

/// <summary>
/// A star-reward tier; lv runs 1, 2, 3..., star is the total of dungeon stars it needs.
/// </summary>
public class ConfigDungeonStarRewardData
{
    public int lv;
    public int star;
    public int[] rewards;

    public List<ItemData> GetRewardList()
    {
        return ConfigReader.ToItems(rewards);
    }
}
