/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class KefuWindow : SingletonWindow<KefuWindow>
{
    public KefuWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "KefuWindow"; } }
}
