using UnityEngine;

/// <summary>
/// The busy indicator over everything while a request is out (login, server time, exchange code,
/// payment). Open and Close are not counted: one Close hides it whatever opened it.
/// </summary>
public class BusyWindow : SingletonWindow<BusyWindow>
{
    public BusyWindow()
        : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "BusyWindow"; } }
}
