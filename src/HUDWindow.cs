/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class HUDWindow : SingletonWindow<HUDWindow>
{
    public HUDWindow()
        : base(WindowDef.LayerType.Menu1)
    {
    }

    public override string Bundle { get { return "HUDWindow"; } }

    public class ReviveDialog
    {
        public void RewardForFreeRevive()
        {
            throw new System.NotImplementedException("Run issue");
        }

        public void RewardForFreeReviveFail()
        {
            throw new System.NotImplementedException("Run issue");
        }
    }

    public ReviveDialog reviveDlg;

    public bool isTransition { get { throw new System.NotImplementedException("Run issue"); } }

    public void OnBossWin()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void PurchaseForReviveFail()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void ReviveForPurchase(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
