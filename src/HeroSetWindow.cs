/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class HeroSetWindow : SingletonWindow<HeroSetWindow>
{
    public HeroSetWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "HeroSetWindow"; } }

    public static void PurchaseForCreate(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void OnClose()
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
