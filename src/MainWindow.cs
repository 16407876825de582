/// <summary>
/// Stand-in until the Menu issue: only the members its callers need.
/// </summary>
public class MainWindow : SingletonWindow<MainWindow>
{
    public MainWindow()
        : base(WindowDef.LayerType.Menu1)
    {
    }

    public override string Bundle { get { return "MainWindow"; } }

    public MainWindow_Btns_TL btns_tl;

    public MainWindow_Btns_TR btns_tr;

    public MainWindow_GM gm;

    public MainWindow_Player player;

    public void AddMoveWidget(MoveWidget widget)
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public void SetCamera(string cameraName)
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public void ShowSubWindow(bool show, System.Action onBegin, System.Action onEnd)
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public void DelayClickBuyPlayer()
    {
        throw new System.NotImplementedException("Menu issue");
    }
}
