/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class StrengthenWindow : SingletonWindow<StrengthenWindow>
{
    public StrengthenWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "StrengthenWindow"; } }

    public static bool CanPayNextStrengthen()
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public static bool IsAllMax()
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public static void RewardForStrengthenAllSuc(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
