/*
 * Runs the top-right button column: the constructor finds each button and its badge child, fills
 * labels from the multilingual and gift-bag config tables, binds click handlers and registers the
 * panel's MoveWidget with MainWindow. Reflesh first sets the badges from GameData.globalData and
 * dungeon progress, then shows or hides the first-gift, JiJie, free-diamond and share buttons,
 * re-enabling their parent UIGrid so the row is laid out again. The chest badge has its own
 * refresh outside Reflesh, and ShowRankBtn slides the rank button with DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class MainWindow_Btns_TR : DialogBase
{
    private GameObject BtnGift;
    private GameObject BtnShop;
    private GameObject BtnFirst;
    private GameObject BtnJiJie;
    private GameObject BTNRank;
    private GameObject BTNShare;

    private GameObject BTNGG;

    public MainWindow_Btns_TR(GameObject go) : base(go)
    {
        BtnGift = Find("grid/BTN-Gift");
        BtnShop = Find("grid/BTN-Shop");
        BtnFirst = Find("grid/BTN-First");
        BtnJiJie = Find("grid/BTN-JiJie");
        BTNShare = Find("grid/BTN-Share");
        BTNChest = Find("BTN-Chest");

        Utils.Find<UILabel>(BtnGift, "Name").text = ConfigMultilingualDataMgr.Get(6).value;
        Utils.Find<UILabel>(BtnShop, "Name").text = ConfigMultilingualDataMgr.Get(7).value;
        // Slot 1 supplies the first-gift label from the first id in its list and slot 2 does the
        // same for JiJie; an empty list leaves the prefab's label text.
        if (ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(1).Count > 0)
            Utils.Find<UILabel>(BtnFirst, "Name").text = ConfigGiftBagUIDataMgr.Get(ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(1)[0]).gift_name;
        if (ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(2).Count > 0)
            Utils.Find<UILabel>(BtnJiJie, "Name").text = ConfigGiftBagUIDataMgr.Get(ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(2)[0]).gift_name;

        Register(BtnShop).onClick = OnClickShop;
        Register(BtnGift).onClick = OnClickGift;
        Register(BtnFirst).onClick = OnClickFirst;
        Register(BtnJiJie).onClick = OnClickJiJie;
        Register(BTNShare).onClick = OnClickShare;
        Register(BTNChest).onClick = OnClickChest;

        // The rank button sits outside grid, so no UIGrid lays it out; in this class its position
        // changes only through ShowRankBtn.
        BTNRank = Find("BTN-Rank");
        Register(BTNRank).onClick = OnClickRank;

        BTNGG = Find("grid/BTN-GG");
        Register(BTNGG).onClick = OnClickFreeDiamond;

        TanhaoGift = Find("grid/BTN-Gift/tanhao");
        TanhaoShop = Find("grid/BTN-Shop/tanhao");
        TanhaoFirst = Find("grid/BTN-First/tanhao");
        TanhaoJiJie = Find("grid/BTN-JiJie/tanhao");
        TanhaoFreeDiamond = Find("grid/BTN-GG/tanhao");
        TanhaoShare = Find("grid/BTN-Share/tanhao");
        TanhaoRank = Find("BTN-Rank/tanhao");

        SingletonWindow<MainWindow>.Instance.AddMoveWidget(panel.GetComponent<MoveWidget>());
    }


    private void OnClickShare(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<ShareWindow>.Instance.Open();
    }


    private void OnClickChest(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // The box window opens only after dungeon 1001002 has at least one star; before that, tip
        // 10069 is shown in an OK-only message box.
        if (GameData.GetDungeonTotalStar(1001002) > 0)
            SingletonWindow<BoxWindow>.Instance.Open();
        else
            MessageBox.Open(ConfigTipsDataMgr.Get(10069).caption, ConfigTipsDataMgr.Get(10069).content, MessageBox.Mode.Ok);

    }

    private void OnClickShop(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<MonthCardWindow>.Instance.Open();
    }

    public void OnClickGift(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<PurchaseWindow>.Instance.OpenByMainType(ConfigPurchaseDataMgr.PurchaseMainType.Main_Prop);
    }

    public void OnClickFirst(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        // Uses the same slot-1 first id as the label, and the window opens only when CheckOpen
        // accepts that gift's default data; RefreshGiftIcon hides this button while slot 1 is
        // empty.
        if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(ConfigGiftDefaultDataMgr.GetGiftDefaultDataById(ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(1)[0])))
            SingletonWindow<GiftBagWindow>.Instance.Open();
    }

    public void OnClickJiJie(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(ConfigGiftDefaultDataMgr.GetGiftDefaultDataById(ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(2)[0])))
            SingletonWindow<GiftBagWindow>.Instance.Open();
    }

    private void OnClickRank(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();

        int min = 0;
        int max = 0;

        // Only max, filled by reference, is used below.
        GameData.GetDungeonMinMax(ref min, ref max);

        int canLv = ConfigConstantDataMgr.GetInt("wujing_can_play_level");
        // 判斷是否达到竞技場開放等级
        if (max <= canLv)
        {
            // Reached when max is not above the constant: with wujing_can_play_level 10, max 10
            // shows this tip naming dungeon 10's name, while max 11 goes on to the requests.
            string str = string.Format(ConfigMultilingualDataMgr.GetByKey("HeroCard_Upgrade_tips").value, ConfigDungeonDataMgr.Get(canLv).name);
            TipsWindow.Open( str);
            return;
        }

        // A positive stored high score is sent with the score request; otherwise only the rank
        // list is requested, and neither branch opens a window here.
        if (GameData.resultData.LastKuapoHighScore > 0)
            SendAgent.SendScoreReq(GameData.resultData.LastKuapoHighScore);
        else
            SendAgent.SendGetRankReq();
    }
    /// <summary>
    /// 点击免费砖石
    /// </summary>
    private void OnClickFreeDiamond(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // Like the chest and rank handlers, this skips the shared sub-window click action.
        SingletonWindow<AdWindow>.Instance.Open();
    }

    private GameObject TanhaoGift;
    private GameObject TanhaoShop;
    private GameObject TanhaoFirst;
    private GameObject TanhaoJiJie;
    private GameObject TanhaoRank;
    private GameObject TanhaoFreeDiamond;
    private GameObject TanhaoShare;

    private void RefleshTanhao()
    {
        // The shop badge needs monthcard_flag equal to 1 and a positive day difference since the
        // last month-card reward timestamp.
        bool showMonthCard = (GameData.globalData.monthcard_flag == 1) && GameMgr.DiffDay(GameData.globalData.monthcard_reward_timestamp) > 0;
        bool showGift = GameData.globalData.CanAdForBoxFree();

        bool showFirst = false;
        bool showJiJie = false;
        bool showFreeDiamond = GameData.globalData.CanAdForDiamondFree();
        bool showShare = GameData.globalData.CanShareReward();

        int min = 0;
        int max = 0;

        GameData.GetDungeonMinMax(ref min, ref max);

        int canLv = ConfigConstantDataMgr.GetInt("wujing_can_play_level");
        // Uses the same max > canLv gate as OnClickRank, plus a nonzero last rank and a positive
        // day difference since the rank reward timestamp.
        bool showRank = GameData.globalData.lastRank != 0 && GameMgr.DiffDay(GameData.resultData.RankRewardTimestamp) > 0 && max > canLv;
        TanhaoShop.SetActive(showMonthCard);
        TanhaoGift.SetActive(showGift);
        TanhaoFirst.SetActive(showFirst);
        TanhaoJiJie.SetActive(showJiJie);
        TanhaoRank.SetActive(showRank);
        TanhaoFreeDiamond.SetActive(showFreeDiamond);
        TanhaoShare.SetActive(showShare);
    }

    private GameObject BTNChest;
    public void RefleshChestTanhao()
    {
        if (GameData.CanGetChestReward())
        {
            // Claimable rewards take priority over the full marker, so tanhao and full are never
            // both active; with neither condition both are hidden.
            BTNChest.transform.Find("tanhao").gameObject.SetActive(true);
            BTNChest.transform.Find("full").gameObject.SetActive(false);
        }
        else if (GameData.IsChestFull())
        {
            BTNChest.transform.Find("tanhao").gameObject.SetActive(false);
            BTNChest.transform.Find("full").gameObject.SetActive(true);
        }
        else
        {
            BTNChest.transform.Find("tanhao").gameObject.SetActive(false);
            BTNChest.transform.Find("full").gameObject.SetActive(false);
        }
    }

    public void Reflesh()
    {
        RefleshTanhao();
        RefreshGiftIcon();
        RefreshDiamondFreeIcon();
        RefreshShareIcon();
    }

    public void ShowRankBtn(bool isShow)
    {
        // Shown moves to local x -195, hidden to x 40, both at y -450, over 0.3 seconds.
        BTNRank.transform.DOLocalMove(isShow ? new Vector3(-195f, -450, 0f) : new Vector3(40f, -450, 0f), 0.3f);
    }

    private void RefreshGiftIcon()
    {
        if (ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(1).Count > 0)
            BtnFirst.SetActive(true);
        else
        {
            BtnFirst.SetActive(false);
            // The grid is re-enabled only when this button is hidden; showing it again does not
            // re-enable the grid here.
            BtnFirst.transform.parent.GetComponent<UIGrid>().enabled = true;
        }

        if (ConfigGiftBagUIDataMgr.GetGiftsByMainWindowGifts(2).Count > 0)
            BtnJiJie.SetActive(true);
        else
        {
            BtnJiJie.SetActive(false);
            BtnJiJie.transform.parent.GetComponent<UIGrid>().enabled = true;
        }
    }

    private void RefreshDiamondFreeIcon()
    {
        // The button and its badge use the same CanAdForDiamondFree check, so after Reflesh a
        // visible button also shows its badge.
        BTNGG.SetActive(GameData.globalData.CanAdForDiamondFree());
        BTNGG.transform.parent.GetComponent<UIGrid>().enabled = true;
    }

    private void RefreshShareIcon()
    {
        // Same pairing as the free-diamond button, using CanShareReward.
        BTNShare.SetActive(GameData.globalData.CanShareReward());
        BTNShare.transform.parent.GetComponent<UIGrid>().enabled = true;
    }
}
