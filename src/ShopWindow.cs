/// <summary>
/// Stand-in until the Shop issue: only the members its callers need.
/// </summary>
public class ShopWindow : SingletonWindow<ShopWindow>
{
    public ShopWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "ShopWindow"; } }

    public void OpenByType(ConfigPurchaseDataMgr.PurchaseType type, System.Action onClose = null, bool withAnim = true)
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void SwitchToType(ConfigPurchaseDataMgr.PurchaseType type)
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Shop issue");
    }
}
