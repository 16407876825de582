/// <summary>
/// A hero (ids 10001-10007). How it is got (get_way, a GetWay) decides what cost holds:
/// Buy and SignOrBuy: item id|num; FragmentOrBuy: fragment id|fragments needed|item id paid per
/// missing fragment|price of one fragment|default gift id.
/// </summary>
public class ConfigPlayerData
{
    public enum GetWay
    {
        Buy = 1,
        SignOrBuy,
        FragmentOrBuy,
    }

    public int id;
    public string name;
    public string icon;
    public int get_way;
    public int[] cost;
}
