/// <summary>
/// Stand-in until the Menu issue: only the members its callers need.
/// </summary>
public class GuideWindow : SingletonWindow<GuideWindow>
{
    public GuideWindow()
        : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "GuideWindow"; } }

    public static bool HasNewbieGuide { get { throw new System.NotImplementedException("Menu issue"); } }

    public static void DoGuide(string bundle)
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public static bool IsGuidingFirstDungeon()
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public static bool IsTheFirstGuide()
    {
        throw new System.NotImplementedException("Menu issue");
    }
}
