/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class CounsellorWindow : SingletonWindow<CounsellorWindow>
{
    public CounsellorWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "CounsellorWindow"; } }

    public void RewardForBuyCounsellor(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void RewardForCounsellorLevelUp(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void RewardForShareSuc()
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
