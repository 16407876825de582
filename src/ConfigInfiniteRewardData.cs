using System.Collections.Generic;

/// <summary>
/// An infinite-mode high-score reward; lv runs 1, 2, 3... and rewards are pairs id|num.
/// </summary>
public class ConfigInfiniteRewardData
{
    public int lv;
    public int score;
    public int[] rewards;

    public List<ItemData> GetRewardList()
    {
        return ConfigReader.ToItems(rewards);
    }
}
