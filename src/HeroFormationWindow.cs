/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class HeroFormationWindow : SingletonWindow<HeroFormationWindow>
{
    public HeroFormationWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "HeroFormationWindow"; } }
}
