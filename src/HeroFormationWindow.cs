/// <summary>
/// The hero formation window. No button of the game opens it; the carousel only asks whether it is
/// open.
/// </summary>
public class HeroFormationWindow : SingletonWindow<HeroFormationWindow>
{
    public HeroFormationWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "HeroFormationWindow"; } }
}
