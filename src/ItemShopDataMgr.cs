using System.Collections.Generic;

/// <summary>
/// Which start items of the infinite shop are toggled on for the next run, by item id.
/// </summary>
public class ItemShopDataMgr
{
    public static Dictionary<int, bool> InfiniteStartUsingItemDict = new Dictionary<int, bool>();

    /// <summary>
    /// One entry per item the infinite shop sells, every one off.
    /// </summary>
    public static void InitInfiniteStartUsingItemDict()
    {
        InfiniteStartUsingItemDict = new Dictionary<int, bool>();
        foreach (ConfigItemShopData data in ConfigItemShopDataMgr.GetFlyAwayItemsList(IKupaoMode.Types.Infinite))
            InfiniteStartUsingItemDict[data.GetItemId()] = false;
    }
}
