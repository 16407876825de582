/// <summary>
/// An item: currencies (1 diamond, 2 gold, 3 stamina), start props, pick-ups, obstacles, monsters,
/// fragments and chests. model is the view a map object of this item is made from.
/// </summary>
public class ConfigItemData
{
    public int id;
    public string name;
    public string icon;
    public ItemDef.Types type;
    public ItemDef.SubTypes sub_type;
    public int[] buffs;
    public string model;
}
