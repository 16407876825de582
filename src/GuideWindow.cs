using UnityEngine;

/// <summary>
/// The newbie guide. GameData.guideData.guide_id is the step (1 = the newbie dungeon run); each step
/// belongs to one window: its DoGuide shows the step's hint, and a tap on the hint moves to the
/// next step and runs that window's guided action. Past the last step there is no guide.
/// </summary>
public class GuideWindow : SingletonWindow<GuideWindow>
{
    private static readonly string[] ms_bundles = { "LevelResultWindow", "KupaoShopWindow" };
    private static readonly string[] ms_hints = { "点击领取关羽", "点击开始游戏" };

    private UILabel m_hint;

    public GuideWindow()
        : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "GuideWindow"; } }

    public static bool HasNewbieGuide
    {
        get { return GameData.guideData.guide_id >= 1 && GameData.guideData.guide_id <= ms_bundles.Length; }
    }

    public static bool IsTheFirstGuide()
    {
        return GameData.guideData.guide_id == 1;
    }

    public static bool IsGuidingFirstDungeon()
    {
        return IsTheFirstGuide();
    }

    public static void DoGuide(string bundle)
    {
        if (!HasNewbieGuide || ms_bundles[GameData.guideData.guide_id - 1] != bundle)
            return;
        Instance.m_hint.text = ms_hints[GameData.guideData.guide_id - 1];
        Instance.Open();
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_hint = Find<UILabel>("AnchorCenter/lb_hint");
        Register("AnchorCenter/btn_guide").onClick = OnClickGuide;
    }

    private void OnClickGuide(GameObject go)
    {
        Close();
        if (GameData.guideData.guide_id++ == 1)
            SingletonWindow<LevelResultWindow>.Instance.GuideClickGuanYu();
        else
            SingletonWindow<KupaoShopWindow>.Instance.GuideClickStartGame();
    }
}
