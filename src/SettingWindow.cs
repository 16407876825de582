/*
 * Registers a close button only, so the window shows its bundle's view until close is clicked.
 */
using UnityEngine;

/// <summary>
/// The settings window; it only closes.
/// </summary>
public class SettingWindow : SingletonWindow<SettingWindow>
{
    public SettingWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "SettingWindow"; } }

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
