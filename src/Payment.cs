/// <summary>
/// Pays an item cost in the progress windows. When short, it offers the bundle that covers the
/// shortfall, bought through billing with the given action (PluginResponse routes the success to
/// the window), or else opens the shop.
/// </summary>
public static class Payment
{
    public static bool Pay(int itemId, int num, PluginResponse.PurchaseAction action)
    {
        int have = GameData.GetItemNum(itemId);
        if (have >= num)
        {
            GameData.AddItem(itemId, -num);
            if (itemId == 1)
                GameData.TaskAddSpendDiamond(num);
            else if (itemId == 2)
                GameData.TaskAddSpendGold(num);
            return true;
        }

        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(ConfigPurchaseBindInfoDataMgr.GetPurchaseId(itemId, num - have));
        if (data == null)
        {
            SingletonWindow<ShopWindow>.Instance.OpenByType(itemId == 1 ? ConfigPurchaseDataMgr.PurchaseType.Diamond : ConfigPurchaseDataMgr.PurchaseType.Gold, null, false);
            return false;
        }
        ConfigTipsData tips = ConfigTipsDataMgr.Get(itemId == 1 ? 10024 : itemId == 2 ? 10025 : 10070);
        MessageBox.Open(tips.caption, string.Format(tips.content, data.name, data.price / 100, data.GetFirstItemNum()).Replace("\\n", "\n"),
            string.Format("￥ {0}元", data.price / 100), null, MessageBox.Mode.Ok,
            o => ShopWindow.Buy(data, action));
        return false;
    }
}
