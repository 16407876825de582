/// <summary>
/// How often the player bought a purchase, and when last (Unix seconds), for quota checks.
/// </summary>
public class PurchaseData
{
    public int purchase_id;
    public int buy_num;
    public int buy_timestamp;
}
