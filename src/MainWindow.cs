using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu: the five panels on its view, and the buttons to the dungeon map, the infinite
/// shop and the GM console.
/// </summary>
public class MainWindow : SingletonWindow<MainWindow>
{
    private const float MoveMilliseconds = 300f;

    public MainWindow_Btns_TL btns_tl;
    public MainWindow_Btns_TR btns_tr;
    public MainWindow_GM gm;
    public MainWindow_Player player;
    private MainWindow_Btns_R btns_r;

    private List<MoveWidget> moveWidgets = new List<MoveWidget>();

    public MainWindow()
        : base(WindowDef.LayerType.Menu1)
    {
    }

    public override string Bundle { get { return "MainWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        btns_tl = new MainWindow_Btns_TL(Find("Btns_TL"));
        btns_tr = new MainWindow_Btns_TR(Find("Btns_TR"));
        btns_r = new MainWindow_Btns_R(Find("Btns_R"));
        gm = new MainWindow_GM(Find("GM"));
        player = new MainWindow_Player(Find("Player"));
        Register("Player/down/offset2/btn_map").onClick = OnClickMap;
        Register("Player/down/offset2/btn_kupao").onClick = OnClickKupao;
        Register("btn_gm").onClick = OnClickGM;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            player.Open();
            player.RefleshAllPlayer();
            btns_tl.Reflesh();
            btns_tr.Reflesh();
            btns_tr.RefleshChestTanhao();
            btns_r.Reflesh();
            player.RefleshTanhao();
        }
    }

    /// <summary>
    /// Refreshes the top-right buttons while the main menu is open.
    /// </summary>
    public static void RefleshBtnsTR()
    {
        if (Instance != null && Instance.IsOpened)
            Instance.btns_tr.Reflesh();
    }

    public void AddMoveWidget(MoveWidget widget)
    {
        moveWidgets.Add(widget);
    }

    /// <summary>
    /// show moves the widgets out for a sub window, else back; onEnd runs when they have moved.
    /// </summary>
    public void ShowSubWindow(bool show, Action onBegin, Action onEnd)
    {
        if (onBegin != null)
            onBegin();
        for (int i = 0; i < moveWidgets.Count; ++i)
        {
            if (show)
                moveWidgets[i].MoveOut();
            else
                moveWidgets[i].MoveIn();
        }
        Scheduler.RegisterEvent(MoveMilliseconds, () => onEnd());
    }

    public void SetCamera(string cameraName)
    {
        Module<MainManager>.Instance.SetCamera(cameraName);
    }

    public void DelayClickBuyPlayer()
    {
        StartCoroutine(ClickBuyPlayer());
    }

    /// <summary>
    /// Under sdk_logic 1 the hero purchase starts by itself after 1.6 s if a message box is still open.
    /// </summary>
    private IEnumerator ClickBuyPlayer()
    {
        yield return new WaitForSeconds(1.6f);
        if (SingletonWindow<MessageBox>.Instance != null && SingletonWindow<MessageBox>.Instance.IsOpened)
        {
            PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
            PluginRequest.Instance.Purchase(ConfigPurchaseDataMgr.CurPurchaseData, string.Empty);
        }
    }

    private void OnClickMap(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<MapWindow>.Instance.Open();
    }

    private void OnClickKupao(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        ShowSubWindow(true, null, () => SingletonWindow<KupaoShopWindow>.Instance.Open());
    }

    private void OnClickGM(GameObject go)
    {
        gm.Open();
    }
}
