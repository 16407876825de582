/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class KingWindow : SingletonWindow<KingWindow>
{
    public KingWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "KingWindow"; } }
}
