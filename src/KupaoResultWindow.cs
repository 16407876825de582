/// <summary>
/// Stand-in until the Results issue: only the members its callers need.
/// </summary>
public class KupaoResultWindow : SingletonWindow<KupaoResultWindow>
{
    public KupaoResultWindow()
        : base(WindowDef.LayerType.Panel1)
    {
    }

    public override string Bundle { get { return "KupaoResultWindow"; } }

    public static bool ReturnToMain;

    public static bool HasReturnToMain;

    public static bool HasReturnToMainShop;

    public void RewardDoubleGold()
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RewardDoubleGoldFail()
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RewardForShareSuc()
    {
        throw new System.NotImplementedException("Results issue");
    }
}
