using System.Collections.Generic;

/// <summary>
/// A daily task: done when the day's counter of type (for target, the item or hero counted, else 0)
/// reaches num; rewards are pairs id|num.
/// </summary>
public class ConfigTaskData
{
    public int id;
    public string name;
    public GameData.TaskType type;
    public int target;
    public int num;
    public int[] rewards;

    public List<ItemData> GetRewardList()
    {
        return ConfigReader.ToItems(rewards);
    }
}
