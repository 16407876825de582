/// <summary>
/// Stand-in until the Shop issue: only the members its callers need.
/// </summary>
public class MonthCardWindow : SingletonWindow<MonthCardWindow>
{
    public MonthCardWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "MonthCardWindow"; } }

    public void ReviveForPurchase(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Shop issue");
    }
}
