/// <summary>
/// A start item sold before a run of mode: item is id|num bought, priced in item price_type (1
/// diamond, 2 gold). bless 1 marks a blessing item (rolls a blessing instead of being toggled for
/// use); use_flag below 0 hides the use toggle.
/// </summary>
public class ConfigItemShopData
{
    public int id;
    public IKupaoMode.Types mode;
    public string name;
    public string desc;
    public string icon;
    public int[] item;
    public int price;
    public int price_type;
    public int bless;
    public int use_flag;

    public int GetItemId()
    {
        return item[0];
    }

    public int GetItemNum()
    {
        return item.Length > 1 ? item[1] : 1;
    }
}
