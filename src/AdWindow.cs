/// <summary>
/// Stand-in until the Shop issue: only the members its callers need.
/// </summary>
public class AdWindow : SingletonWindow<AdWindow>
{
    public AdWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "AdWindow"; } }

    public void RewardForFreeDiamond()
    {
        throw new System.NotImplementedException("Shop issue");
    }

    public void RewardForFreeDiamondFail()
    {
        throw new System.NotImplementedException("Shop issue");
    }
}
