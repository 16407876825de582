/*
 * Drives the top-left button group: a slide-out grid whose buttons play the click sound and fire
 * the shared sub-window click action before their own work, plus a switch that slides the grid.
 * The constructor binds the buttons, hooks both TweenPosition components of the grid to TweenEnd
 * and registers the panel's MoveWidget with MainWindow. OnClickSwitch sets isMoving and starts one
 * tween; TweenEnd later flips isUp and clears isMoving, so presses during a slide are ignored.
 * Reflesh recomputes the badges from sign-in data.
 */
using UnityEngine;

public class MainWindow_Btns_TL : DialogBase
{

    public MainWindow_Btns_TL(GameObject go) : base(go)
    {
        sprite = this.Find<UISprite>("Down/Sub/Sprite");
        BTNSwitch = Find("Switch/BTN-Switch");
        BTNSign = Find("Down/Sub/Grid/BTN-Sign");
        BTNSetting = Find("Down/Sub/Grid/BTN-Set");
        BTNKefu = Find("Down/Sub/Grid/BTN-Kefu");
        BTNQuit = Find("Down/Sub/Grid/BTN-Quit");
        BTNExchange = Find("Down/Sub/Grid/BTN-Exchange");
        BTNHeroset = Find("BTN-heroset");

        Register(BTNSwitch).onClick = OnClickSwitch;
        Register(BTNSign).onClick = OnClickSign;
        Register(BTNSetting).onClick = OnClickSetting;
        Register(BTNKefu).onClick = OnClickKefu;
        Register(BTNQuit).onClick = OnClickQuit;
        Register(BTNExchange).onClick = OnClickExchange;
        Register(Find("Down/Sub/Grid/BTN-Task")).onClick = OnClickTask;
        Register(BTNHeroset).onClick = OnClickHeroSet;

        Down = Find("Down/Sub");
        TweenPosition[] tps = Down.GetComponents<TweenPosition>();
        if(tps.Length>0)
        {
            // Tween 0 plays while isUp is true and tween 1 otherwise; finishing either calls
            // TweenEnd, the only code that clears isMoving after a press.
            Down.GetComponents<TweenPosition>()[0].onFinished.Add(new EventDelegate(this.TweenEnd));
            Down.GetComponents<TweenPosition>()[1].onFinished.Add(new EventDelegate(this.TweenEnd));
        }
        SingletonWindow<MainWindow>.Instance.AddMoveWidget(panel.GetComponent<MoveWidget>());

        TanhaoSwitch = Find("Switch/taohao");
        TanhaoSign = Find("Down/Sub/Grid/BTN-Sign/tanhao");
        TanhaoSetting = Find("Down/Sub/Grid/BTN-Set/tanhao");
        TanhaoKefu = Find("Down/Sub/Grid/BTN-Kefu/tanhao");
        TanhaoQuit = Find("Down/Sub/Grid/BTN-Quit/tanhao");

        // On platform 7 the Quit button is hidden and the background sprite's height is set to
        // 478.
        if (GameDef.PlatformId == 7)
        {
            BTNQuit.SetActive(false);
            sprite.height = 478;
        }

        BTNExchange.SetActive(false);
        BTNKefu.SetActive(false);
        // Exchange and Kefu are hidden on every platform; enabling their parent UIGrid afterwards
        // lets NGUI lay the grid out again over the remaining buttons.
        BTNExchange.transform.parent.GetComponent<UIGrid>().enabled = true;
    }

    private bool isMoving = false;

    private void OnClickExchange(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        // Exchange opens only when Clock reports synchronized time; otherwise a network-check tip
        // is shown and, unlike OnClickSign, no sync request is sent.
        if (Clock.Instance.IsTimeSynchronized())
            SingletonWindow<ExchangeWindow>.Instance.Open();
        else
            TipsWindow.Open("请检查网络连接是否正常");
    }

    private GameObject BTNQuit;

    private void OnClickQuit(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
		PluginRequest.Instance.ExitGame();
    }

    private GameObject BTNHeroset;
    public void OnClickHeroSet(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<HeroSetWindow>.Instance.Open();
        HeroBtnEff(true);
    }
    private GameObject BTNSetting;

    private void OnClickSetting(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<SettingWindow>.Instance.Open();
    }

    private GameObject BTNKefu;

    private void OnClickKefu(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<KefuWindow>.Instance.Open();
    }

    private void OnClickTask(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<TaskWindow>.Instance.Open();
    }

    private GameObject BTNSign;

    private void OnClickSign(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        // Without synchronized time nothing opens; a time sync request is sent instead, so a later
        // press can open the window.
        if (Clock.Instance.IsTimeSynchronized())
        {
            SingletonWindow<NewSignGiftWindow>.Instance.Open();
        }
        else
        {
            SendAgent.SendSyncTimeReq();
        }
    }

    private GameObject BTNSwitch;
    private GameObject Down;
    /// <summary>
    /// Flipped only in TweenEnd, so during a slide it still describes the state the slide started
    /// from.
    /// </summary>
    private bool isUp = true;

    private void OnClickSwitch(GameObject go)
    {
        if (isMoving) return;
        AudioManager.PlayBtnClickSnd();
        isMoving = true;

        // Restarting the chosen tween from its beginning replays it, and HeroBtnEff(isUp) slides
        // the hero-set button in step with the grid.
        TweenPosition a = Down.GetComponents<TweenPosition>()[isUp ? 0 : 1];
        a.ResetToBeginning();
        a.enabled = true;
        HeroBtnEff(isUp);
    }
    private UISprite sprite;
    private void TweenEnd()
    {
        isUp = !isUp;
        isMoving = false;
        BTNSwitch.transform.GetChild(0).localEulerAngles = isUp ? new Vector3(0, 180, 0) : new Vector3(0, 0, 0);
        // The switch badge object is visible exactly when isUp is true.
        TanhaoSwitch.SetActive(isUp);
    }
    private GameObject TanhaoSwitch;
    private GameObject TanhaoSign;
    private GameObject TanhaoKefu;
    private GameObject TanhaoSetting;
    private GameObject TanhaoRank;
    private GameObject TanhaoQuit;

    private void RefleshTanhao()
    {
        // The sign badge needs both a positive day difference from the last login-reward timestamp
        // and synchronized time; with an unsynced clock it stays hidden whatever the stamp says.
        bool showSign = GameMgr.DiffDay(GameData.signData.Login_Reward_TimeStamp) > 0 && Clock.Instance.IsTimeSynchronized();
        bool showSetting = false;
        bool showKefu = false;
        bool showQuit = false;
        TanhaoSign.SetActive(showSign);
        TanhaoSetting.SetActive(showSetting);
        TanhaoKefu.SetActive(showKefu);
        TanhaoQuit.SetActive(showQuit);

        // The first child of the switch badge shows if any grid badge shows; with setting, Kefu
        // and quit fixed false it follows showSign alone, while TanhaoSwitch itself is toggled by
        // TweenEnd.
        TanhaoSwitch.transform.GetChild(0).gameObject.SetActive(showSetting || showQuit || showSign || showKefu);
    }
    public void Reflesh()
    {
        RefleshTanhao();
    }

    public void Up()
    {
        // Slides back only when isUp is false, reusing OnClickSwitch with a null sender; if a
        // slide is already running the call does nothing.
        if (!isUp) OnClickSwitch(null);
    }

    public void OnExitGame()
    {

    }
    private GameObject BTNExchange;

    public void HeroBtnEff(bool active)
    {
        // Tween 0 plays when active is true and tween 1 otherwise, restarted from its beginning on
        // each call; OnClickHeroSet always passes true.
        TweenPosition a = BTNHeroset.GetComponents<TweenPosition>()[active ? 0 : 1];
        a.ResetToBeginning();
        a.enabled = true;
    }
}
