/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class PlotWindow
{
    public static PlotWindow Instance()
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public bool IsActive()
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
