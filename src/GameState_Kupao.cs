using UnityEngine;

/// <summary>
/// A run: entering builds the run scene for the mode Module&lt;KupaoModeMgr&gt; holds and starts it,
/// each frame updates it, leaving clears it and sets the mode back to infinite.
/// </summary>
public class GameState_Kupao : GameState
{
    private GameObject m_scene;

    public override string Name()
    {
        return "GameState_Kupao";
    }

    public override bool IsState(string stateName)
    {
        return stateName == Name();
    }

    public override void Update()
    {
        Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().Update();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Singleton<KupaoData>.Instance.Reset();
        LoginWindow.Instance.Close();
        m_scene = (GameObject)Object.Instantiate(Resources.Load("scene/Kupao"));
        SingletonWindow<HUDWindow>.Instance.Open();
        Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().Start();
    }

    public override void OnExit()
    {
        base.OnExit();
        Object.Destroy(m_scene);
        Module<KupaoModeMgr>.Instance.SetMode(IKupaoMode.Types.Infinite);
        Time.timeScale = 1;
    }

    protected override void AddWindowList()
    {
        if (window_list_.Count > 0)
            return;
        // The result windows and those they open.
        window_list_.AddRange(new string[] {
            "HUDWindow", "KupaoResultWindow", "LevelResultWindow", "GuideWindow", "GiftBagWindow",
            "BoxOpenWindow", "StrengthenWindow" });
    }
}
