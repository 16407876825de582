/// <summary>
/// The main menu: the city with the heroes, the main window and the top bar. On entering it opens
/// what a result window's return flags ask for and clears them.
/// </summary>
public class GameState_Main : GameState
{
    public override string Name()
    {
        return "GameState_Main";
    }

    public override bool IsState(string stateName)
    {
        return stateName == Name();
    }

    public override void Update()
    {
    }

    protected override void AddWindowList()
    {
        // The list is filled on the first call only; later entries into this state reuse it as it
        // is.
        if (window_list_.Count > 0)
            return;
        window_list_.AddRange(new string[] {
            "MainWindow", "MainFrameTopWindow", "GuideWindow", "ExchangeWindow",
            "MapWindow", "StarRewardWindow", "KupaoShopWindow", "BornWindow", "BoxWindow", "BoxOpenWindow",
            "LevelupWindow", "HeroCardWindow", "HeroSetWindow", "HeroFormationWindow", "KingWindow",
            "CounsellorWindow", "StrengthenWindow", "TaskWindow", "NewSignGiftWindow", "SettingWindow",
            "KefuWindow", "ShopWindow", "PurchaseWindow", "GiftBagWindow", "MonthCardWindow", "AdWindow",
            "ShareWindow" });
    }

    public override void OnEnter()
    {
        // The city is loaded before base.OnEnter runs, and OnExit unloads it only after
        // base.OnExit.
        Module<MainManager>.Instance.LoadCity();
        base.OnEnter();
        // Counts every entry into the main menu, including returns from a run.
        GameData.globalData.IntoMainPanelTimes++;
        PluginRequest.Instance.Login();
        LoginWindow.Instance.Close();
        SingletonWindow<MainWindow>.Instance.Open();
        SingletonWindow<MainFrameTopWindow>.Instance.Open();
        // Runs after the main window and the top bar are open, so a return window opens over the
        // menu.
        OpenReturnWindow();
    }

    public override void OnExit()
    {
        // The main window's current hero is saved to globalData before base.OnExit runs.
        GameData.globalData.curPlayerId = SingletonWindow<MainWindow>.Instance.player.curPlayerId;
        base.OnExit();
        Module<MainManager>.Instance.UnloadCity();
    }

    private void OpenReturnWindow()
    {
        // Cleared on every entry, whichever return flag is set.
        KupaoResultWindow.ReturnToMain = false;
        // The flags are checked in this order, and only the first one that is set is handled and
        // cleared. Any others stay set for a later entry: if HasReturnToMap and HasReturnJunZhu
        // are both true, this entry opens the map and the king window opens on the next entry.
        if (LevelResultWindow.HasReturnToMap)
        {
            LevelResultWindow.HasReturnToMap = false;
            // The map branch also clears ReturnToMap along with its Has flag.
            LevelResultWindow.ReturnToMap = false;
            SingletonWindow<MapWindow>.Instance.Open();
        }
        else if (LevelResultWindow.HasReturnHero)
        {
            LevelResultWindow.HasReturnHero = false;
            // The hero branch goes through the main window's player panel instead of opening a
            // window directly.
            SingletonWindow<MainWindow>.Instance.player.OnClickHeroLevelup();
        }
        else if (LevelResultWindow.HasReturnJunZhu)
        {
            LevelResultWindow.HasReturnJunZhu = false;
            SingletonWindow<KingWindow>.Instance.Open();
        }
        else if (LevelResultWindow.HasReturnJunShi)
        {
            LevelResultWindow.HasReturnJunShi = false;
            SingletonWindow<CounsellorWindow>.Instance.Open();
        }
        else if (LevelResultWindow.HasReturnStrengthen)
        {
            LevelResultWindow.HasReturnStrengthen = false;
            SingletonWindow<StrengthenWindow>.Instance.Open();
        }
        else if (KupaoResultWindow.HasReturnToMainShop)
        {
            KupaoResultWindow.HasReturnToMainShop = false;
            SingletonWindow<KupaoShopWindow>.Instance.Open();
        }
    }
}
