using UnityEngine;

/// <summary>
/// Customer support: the contact text of its view.
/// </summary>
public class KefuWindow : SingletonWindow<KefuWindow>
{
    public KefuWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "KefuWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
