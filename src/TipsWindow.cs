using UnityEngine;

/// <summary>
/// A short tip that hides itself after ShowSeconds of real time; a new tip replaces the shown one
/// and restarts the time.
/// </summary>
public class TipsWindow : SingletonWindow<TipsWindow>
{
    private const float ShowSeconds = 2f;

    private UILabel m_label;
    private float m_hideTime;

    public TipsWindow()
        : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "TipsWindow"; } }

    public static void Open(string text)
    {
        Instance.m_label.text = text;
        // Unscaled, so the tip also goes away while the game is paused (timeScale 0).
        Instance.m_hideTime = Time.unscaledTime + ShowSeconds;
        Instance.Open();
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_label = Find<UILabel>("AnchorCenter/lb_tips");
    }

    protected override void OnUpdate()
    {
        if (Time.unscaledTime >= m_hideTime)
        {
            Close();
        }
    }
}
