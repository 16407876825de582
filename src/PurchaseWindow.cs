/// <summary>
/// Stand-in until the Shop issue: only the members its callers need.
/// </summary>
public class PurchaseWindow : SingletonWindow<PurchaseWindow>
{
    public PurchaseWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "PurchaseWindow"; } }

    public void OpenByMainType(ConfigPurchaseDataMgr.PurchaseMainType mainType)
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void RewardForFreeBox()
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void RewardForFreeBoxFail()
    {
        throw new System.NotImplementedException("Shop issue");
    }
}
