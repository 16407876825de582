/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class HeroCardWindow : SingletonWindow<HeroCardWindow>
{
    public HeroCardWindow()
        : base(WindowDef.LayerType.Panel1)
    {
    }

    public override string Bundle { get { return "HeroCardWindow"; } }

    public void OpenDefault(int playerId)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void OpenFromLevelResult(int playerId)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void PurchaseForLevelUpGold(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void PurchaseForLevelUpProp(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void PurchaseForMaxLv(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
