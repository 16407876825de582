/// <summary>
/// Stand-in until the Shop issue: only the members its callers need.
/// </summary>
public class ShareWindow : SingletonWindow<ShareWindow>
{
    public ShareWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "ShareWindow"; } }

    public void RewardForShareSuc()
    {
        throw new System.NotImplementedException("Shop issue");
    }
}
