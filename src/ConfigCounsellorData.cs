/// <summary>
/// A counsellor level: cost (item id|num) buys level 1 or levels up to lv.
/// </summary>
public class ConfigCounsellorData
{
    public int id;
    public int lv;
    public string name;
    public int[] cost;
}
