/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class NewSignGiftWindow : SingletonWindow<NewSignGiftWindow>
{
    public NewSignGiftWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "NewSignGiftWindow"; } }
}
