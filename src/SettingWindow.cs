/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class SettingWindow : SingletonWindow<SettingWindow>
{
    public SettingWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "SettingWindow"; } }
}
