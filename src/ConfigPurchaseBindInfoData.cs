/// <summary>
/// The bundle offered when the player is short of item_id (1 diamond, 2 gold) by min..max.
/// </summary>
public class ConfigPurchaseBindInfoData
{
    public int item_id;
    public int min;
    public int max;
    public int purchase_id;
}
