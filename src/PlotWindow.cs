/// <summary>
/// The story dialogs. Nothing in the game starts a plot, so none is ever shown.
/// </summary>
public class PlotWindow
{
    private static PlotWindow ms_instance = new PlotWindow();

    public static PlotWindow Instance()
    {
        return ms_instance;
    }

    public bool IsActive()
    {
        return false;
    }
}
