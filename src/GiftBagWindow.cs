/// <summary>
/// Stand-in until the Shop issue: only the members its callers need (GiftDefaultData is in GiftDefaultData.cs).
/// </summary>
public partial class GiftBagWindow : SingletonWindow<GiftBagWindow>
{
    public GiftBagWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "GiftBagWindow"; } }

    public bool CheckOpen(GiftDefaultData data)
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void Open(System.Action onClose)
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void BuyGiftBagSuc()
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void ReveiceForBuyPlayerBag(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Shop issue");
    }
}
