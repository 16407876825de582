/*
 * Drives the main-screen hero panel: five menu buttons with alert markers, a three-slot hero
 * carousel that can be swiped, and static helpers that unlock or buy a hero. The models and
 * positions lists share slot indexing. RefleshAllPlayer and MovePlayer set LoadDone false, which
 * puts LoadNum at -3, and three increments bring it back to zero. At that point the LoadNum setter
 * either steps past an empty front slot or plays the front hero's skill and records curPlayerId,
 * which the hero buttons then open. CreatePlayer picks a cost from the hero's config and hands it
 * to PurchaseBuy, which either spends held currency after a confirm box or routes the shortfall to
 * a store purchase or a shop window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainWindow_Player : DialogBase {
    private GameObject BtnJunzhu;
    private GameObject BtnJunshi;
    private GameObject BtnHero;
    private GameObject BtnZhanluopai;
    private GameObject BtnItems;
    private GameObject TanhaoJunzhu;
    private GameObject TanhaoJunshi;
    private GameObject TanhaoHero;
    private GameObject TanhaoZhanluopai;
    private GameObject TanhaoItems;
    private GameObject drag;
    private Vector3 _dragStartPos;
    /// <summary>
    /// Hero id of the slot at position 1, set when a load or move settles; the hero buttons open
    /// the card for this id.
    /// </summary>
    public int curPlayerId = 0;
    private GameObject Grid;
    private GameObject Tmphl;
    /// <summary>
    /// Countdown of pending slot loads or moves. -3 means no slot has finished, zero triggers the
    /// finishing logic in LoadNum, and LoadDone reads zero or above as done.
    /// </summary>
    private int loadNum = 0;
    private GameObject mask;
    /// <summary>
    /// Direction of the last carousel step, read by MovePlayer and MovePositions; true brings
    /// position 3 to the front.
    /// </summary>
    private bool moveRight = false;
    /// <summary>
    /// Stays true until a refresh first ends with a hero in front. While it is true, an empty front
    /// slot is skipped by rotating and reloading at once instead of by playing move animations.
    /// </summary>
    private bool rightNowMove = true;
    /// <summary>
    /// Loaded hero object for each slot, index i holding heroId(i+1); null when that hero id is 0
    /// or its load has not returned.
    /// </summary>
    private GameObject[] models = new GameObject[3];
    private GameObject info;
    /// <summary>
    /// Display position (1 to 3) of each slot, same indexing as models; position 1 is the one treated
    /// as current. Starts as 1, 2, 3.
    /// </summary>
    private List<int> positions = new List<int>();
    /// <summary>
    /// Hides the panel until Open and looks up the buttons and their alert children. It fills the
    /// button labels from multilingual entries 1 to 5 and fills positions before LoadNum can read
    /// it.
    /// </summary>
    public MainWindow_Player(GameObject go) : base(go) {
        panel.SetActive(false);
        BtnJunzhu = Find("down/offset/junzhu");
        BtnJunshi = Find("down/offset/junshi");
        BtnHero = Find("down/offset/hero");
        BtnZhanluopai = Find("down/offset/zhanluopai");
        BtnItems = Find("down/offset/items");
        TanhaoJunzhu = Find("down/offset/junzhu/tanhao");
        TanhaoJunshi = Find("down/offset/junshi/tanhao");
        TanhaoHero = Find("down/offset/hero/tanhao");
        TanhaoZhanluopai = Find("down/offset/zhanluopai/tanhao");
        TanhaoItems = Find("down/offset/items/tanhao");

        Utils.Find<UILabel>(BtnJunzhu, "Name").text = ConfigMultilingualDataMgr.Get(1).value;
        Utils.Find<UILabel>(BtnJunshi, "Name").text = ConfigMultilingualDataMgr.Get(2).value;
        Utils.Find<UILabel>(BtnHero, "Name").text = ConfigMultilingualDataMgr.Get(3).value;
        Utils.Find<UILabel>(BtnZhanluopai, "Name").text = ConfigMultilingualDataMgr.Get(4).value;
        Utils.Find<UILabel>(BtnItems, "Name").text = ConfigMultilingualDataMgr.Get(5).value;

        Register(BtnJunzhu).onClick = OnClickJunzhu;
        Register(BtnJunshi).onClick = OnClickJunshi;
        Register(BtnHero).onClick = OnClickHero;
        Register(BtnZhanluopai).onClick = OnClickZhanluopai;
        Register(BtnItems).onClick = OnClickItems;

        drag = Find("drag");
        Register(drag).onDragStart = OnDragStart;
        Register(drag).onDragEnd = OnDragEnd;

        Grid = Find("drag/grid");
        Tmphl = Find("drag/tmphl");

        SingletonWindow<MainWindow>.Instance.AddMoveWidget(Find<MoveWidget>("down/offset"));
        SingletonWindow<MainWindow>.Instance.AddMoveWidget(Find<MoveWidget>("down/offset2"));
        Tmphl.SetActive(false);

        mask = Find("mask");
        SetMaskActive(false);
        info = Find("info");

        positions.Add(1);
        positions.Add(2);
        positions.Add(3);

        // Sets the alert markers from current game data; they keep those states until
        // RefleshTanhao runs again.
        RefleshTanhao();
    }

    /// <summary>
    /// Setting this to zero finishes a refresh or move. Other values are only stored.
    /// </summary>
    public int LoadNum {
        get { return loadNum; }
        set {
            loadNum = value;
            if (value == 0) {
                for (int i = 0; i < 3; i++) {
                    if (positions[i] == 1) {
                        if (models[i] == null) {
                            // Example on first load with heroId1 0 and heroId2 set: positions
                            // [1,2,3] with moveRight false rotate to [3,1,2], so slot 1 comes to
                            // the front and RefleshAllPlayer loads again.
                            if (models[0] != null || models[1] != null || models[2] != null) {
                                if (!rightNowMove) {
                                    MovePlayer();
                                }
                                else {
                                    MovePositions();
                                    RefleshAllPlayer();
                                }
                            }
                            // Also reached when all three slots are empty, which leaves
                            // curPlayerId unchanged and plays nothing.
                            return;
                        }
                    }
                }
                // A hero is now in front, so from here on an empty front slot is passed with the
                // move animation.
                if (rightNowMove) {
                    rightNowMove = false;
                }
                for (int i = 0; i < 3; i++) {
                    if (models[i] != null && positions[i] == 1) {
                        // Plays the front hero's skill and makes its hero id the current one.
                        models[i].GetComponent<CityPlayer>().PlaySkill(true, false);
                        curPlayerId = models[i].GetComponent<CityPlayer>().heroId;
                        // The hero change sound is skipped when the id is 0, while the hero
                        // formation window is open, or when returning from a level or run result.
                        if (curPlayerId == 0 || ((SingletonWindow<HeroFormationWindow>.Instance != null
                            && SingletonWindow<HeroFormationWindow>.Instance.IsOpened) || LevelResultWindow.ReturnToMap
                            || KupaoResultWindow.ReturnToMain))
                        {
                            return;
                        }

                        AudioManager.PlayHeroChange(curPlayerId);
                    }
                }
            }
        }
    }
    /// <summary>
    /// True once LoadNum is zero or more. Setting it false puts LoadNum at -3, so three increments
    /// are needed; setting it true forces zero and runs the finishing logic in LoadNum at once.
    /// </summary>
    public bool LoadDone {
        get { return LoadNum >= 0; }
        set {
            if (value) {
                LoadNum = 0;
            }
            else {
                LoadNum = -3;
            }
        }
    }
    /// <summary>
    /// RefleshUI is what shows the panel the constructor hid.
    /// </summary>
    public override void Open() {
        base.Open();
        RefleshUI();
    }

    #region btn
    public void OnClickItems(GameObject go) {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<StrengthenWindow>.Instance.Open();

    }

    private void OnClickZhanluopai(GameObject go) {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
    }

    public void OnClickHero(GameObject go) {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        // Hero models are hidden and the camera is switched only inside the ShowSubWindow
        // callback. The hero card then opens on curPlayerId, the hero last settled in front.
        SingletonWindow<MainWindow>.Instance.ShowSubWindow(true, null, () => {
            HideAllPlayer();
            SingletonWindow<MainWindow>.Instance.SetCamera("hero_camera");
            SingletonWindow<HeroCardWindow>.Instance.OpenDefault(curPlayerId);
            SingletonWindow<MainWindow>.Instance.gm.Close();
        });
        return;
    }

    public void OnClickJunshi(GameObject go) {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<CounsellorWindow>.Instance.Open();
    }

    /// <summary>
    /// Same sequence as OnClickHero, but it plays no click sound and opens the card through
    /// OpenFromLevelResult.
    /// </summary>
    public void OnClickHeroLevelup() {
        SingletonWindow<MainWindow>.Instance.ShowSubWindow(true, null, () => {
            HideAllPlayer();
            SingletonWindow<MainWindow>.Instance.SetCamera("hero_camera");
            SingletonWindow<HeroCardWindow>.Instance.OpenFromLevelResult(curPlayerId);
            SingletonWindow<MainWindow>.Instance.gm.Close();
        });
    }

    public void OnClickJunzhu(GameObject go) {
        AudioManager.PlayBtnClickSnd();
        GameAction.CallMainMenuSubWindowBtnClickAction();
        SingletonWindow<KingWindow>.Instance.Open();
    }

    #endregion btn

    #region left right
    /// <summary>
    /// Ignored while a load or move is pending or when there is at most one hero, so a swipe cannot
    /// start a rotation while one is still running.
    /// </summary>
    private void OnClickLeft() {
        if (!LoadDone) {
            return;
        }
        if (GameData.globalData.GetHeroNum() <= 1) {
            return;
        }
        OnLeft();
    }

    private void OnLeft() {
        moveRight = false;
        MovePlayer();
    }

    private void OnClickRight() {
        if (!LoadDone) {
            return;
        }
        if (GameData.globalData.GetHeroNum() <= 1) {
            return;
        }
        OnRight();
    }

    private void OnRight() {
        moveRight = true;
        MovePlayer();
    }

    /// <summary>
    /// Starts one animated carousel step. Each occupied slot plays a move from its current position
    /// to the next one, each empty slot counts toward LoadNum at once, and positions is then
    /// rotated to match. Moving right maps 1 to 2, 2 to 3 and 3 to 1; moving left maps 1 to 3, 2 to
    /// 1 and 3 to 2. Occupied slots are not counted here, so LoadNum stays below zero until they
    /// are counted elsewhere.
    /// </summary>
    private void MovePlayer() {
        LoadDone = false;
        for (int i = 0; i < 3; i++) {
            if (moveRight) {
                if (models[i] != null) {
                    if (positions[i] == 3) {
                        models[i].GetComponent<CityPlayer>().PlayMove(3, 1);
                    }
                    else if (positions[i] == 2) {
                        models[i].GetComponent<CityPlayer>().PlayMove(2, 3);
                    }
                    else {
                        models[i].GetComponent<CityPlayer>().PlayMove(1, 2);
                    }
                }
                else {
                    LoadNum++;
                }
            }
            else {
                if (models[i] != null) {
                    if (positions[i] == 3) {
                        models[i].GetComponent<CityPlayer>().PlayMove(3, 2);
                    }
                    else if (positions[i] == 2) {
                        models[i].GetComponent<CityPlayer>().PlayMove(2, 1);
                    }
                    else {
                        models[i].GetComponent<CityPlayer>().PlayMove(1, 3);
                    }
                }
                else {
                    LoadNum++;
                }
            }
        }
        // The rotation must come after the loop, because the loop reads the old positions to pick
        // each move's start point.
        this.MovePositions();
    }

    /// <summary>
    /// Rotates the position list by one. Right turns [1,2,3] into [2,3,1], so slot 2 now holds
    /// position 1; left turns [1,2,3] into [3,1,2]. Because the values cycle, the result matches
    /// the PlayMove mapping for any starting order.
    /// </summary>
    private void MovePositions() {
        if (moveRight) {
            int pos = positions[0];
            positions.RemoveAt(0);
            positions.Insert(2, pos);
        }
        else {
            int pos = positions[2];
            positions.RemoveAt(2);
            positions.Insert(0, pos);
        }
    }
    #endregion left right

    private void OnDragStart(GameObject go) {
        // Screen position at drag start, compared with the end position in OnDragEnd.
        _dragStartPos = Input.mousePosition;
    }
    private void OnDragEnd(GameObject go) {
        // Drags of 20 pixels or less horizontally are ignored. A leftward drag (for example from x
        // 500 to 470, giving -30) steps right, and a rightward drag steps left.
        float dragX = Input.mousePosition.x - _dragStartPos.x;
        if (Mathf.Abs(dragX) > 20) {
            if (dragX < 0) {
                OnClickRight();
            } else {
                OnClickLeft();
            }
        }
    }

    /// <summary>
    /// Reloads all three slots. Setting LoadDone false first puts LoadNum at -3, so the three
    /// RefleshPlayer calls bring it back to zero. Clearing models keeps slots without a hero at
    /// null. Slot i keeps its current display position positions[i-1].
    /// </summary>
    public void RefleshAllPlayer() {
        LoadDone = false;
        Module<MainManager>.Instance.HideAllPlayer();
        models[0] = models[1] = models[2] = null;
        for (int i = 1; i <= 3; i++) {
            RefleshPlayer(i, positions[i - 1]);
        }
    }

    private void RefleshPlayer(int playerIndex, int position) {
        // Indexes outside 1 to 3 are clamped, so 5 becomes 3.
        playerIndex = Mathf.Clamp(playerIndex, 1, 3);

        int playerId = (playerIndex == 1) ? GameData.globalData.heroId1 : (playerIndex == 2) ? GameData.globalData.heroId2 : GameData.globalData.heroId3;

        // A hero id of 0 leaves the slot empty but still counts it, so LoadNum can still reach
        // zero. Otherwise the count happens only when the loader's callback runs, after the model
        // is stored and placed.
        if (playerId != 0) {
            Module<MainManager>.Instance.LoadPlayer(playerId, (GameObject go) => {
                models[playerIndex - 1] = go;
                models[playerIndex - 1].SetActive(true);
                // The model is placed at the position captured when RefleshPlayer was called, not
                // at the current positions entry.
                models[playerIndex - 1].GetComponent<CityPlayer>().PlayStay(position);
                models[playerIndex - 1].GetComponent<CityPlayer>().heroId = playerId;
                LoadNum++;
            });
        }
        else {
            LoadNum++;
        }
    }

    public static void HideAllPlayer() {
        Module<MainManager>.Instance.HideAllPlayer();
    }

    /// <summary>
    /// Shows one hero at position 1 outside the carousel state: models, positions and LoadNum are
    /// left untouched. cb receives the loaded object after the stay pose and skill call. When
    /// playSkill is false, PlaySkill gets true as its second argument.
    /// </summary>
    public static void ShowSinglePlayer(int curPlayerId, Action<GameObject> cb, bool playSkill) {
        HideAllPlayer();
        Module<MainManager>.Instance.LoadPlayer(curPlayerId, (GameObject go) => {
            go.SetActive(true);
            CityPlayer cityPlayer = go.GetComponent<CityPlayer>();
            cityPlayer.PlayStay(1);
            cityPlayer.PlaySkill(false, !playSkill);
            cb(go);
        });
    }

    #region 刷新
    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefleshUI() {
        // Makes the panel visible. The level read for heroId1 is raised to at least 1 before the
        // config lookups.
        panel.SetActive(true);

        int playerId = GameData.globalData.heroId1;
        int level = GameData.GetPlayerLevel(playerId);
        if (level < 1) {
            level = 1;
        }
        
        ConfigPlayerData data = ConfigPlayerDataMgr.Get(playerId);
        ConfigPlayerLvData lvData = ConfigPlayerLvDataMgr.GetData(playerId, level);
    }
    #endregion 刷新

    #region 规则
    /// <summary>
    /// 创建角色
    /// </summary>
    public static void CreatePlayer(int _playerId = 0, bool buyOrOther = true) {
        // Unlocks a hero by the way its config names; a _playerId of 0 means heroId1. For
        // SignOrBuy, buyOrOther true buys and false shows tip 10028. For FragmentOrBuy, true opens
        // the gift bag and false uses fragments. Buy always purchases, and other get_way values do
        // nothing.
        int playerId = 0;
        if (_playerId == 0) {
            playerId = GameData.globalData.heroId1;
        } else {
            playerId = _playerId;
        }

        ConfigPlayerData data = ConfigPlayerDataMgr.Get(playerId);

        switch ((ConfigPlayerData.GetWay)data.get_way) {
            case ConfigPlayerData.GetWay.SignOrBuy:
                if (buyOrOther) {
                    // cost[0] is the currency item id and cost[1] the amount, both passed on to
                    // PurchaseBuy.
                    int costItemId = data.cost[0];
                    int costItemNum = data.cost[1];

                    PurchaseBuy(playerId, costItemId, costItemNum);
                }
                else {
                    ConfigTipsData msgData = ConfigTipsDataMgr.Get(10028);
                    MessageBox.Open(msgData.caption, msgData.content.Replace("\\n", "\n"), MessageBox.Mode.Ok);
                }
                break;
            case ConfigPlayerData.GetWay.Buy:
                {
                    int costItemId = data.cost[0];
                    int costItemNum = data.cost[1];

                    PurchaseBuy(playerId, costItemId, costItemNum);
                    break;
                }
            case ConfigPlayerData.GetWay.FragmentOrBuy:
                if (buyOrOther) {
                    // cost[4] names the default gift bag, which opens only when CheckOpen allows
                    // it.
                    GiftBagWindow.GiftDefaultData giftDefine = ConfigGiftDefaultDataMgr.GetGiftDefaultDataById(data.cost[4]);
                    if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(giftDefine)) {
                        SingletonWindow<GiftBagWindow>.Instance.Open();
                    }
                }
                else {
                    // On the fragment route, cost[0] is the fragment item, cost[1] the number
                    // needed, cost[2] the currency for the missing ones and cost[3] the price per
                    // missing fragment.
                    int curFrag = GameData.GetItemNum(data.cost[0]);
                    if (curFrag < data.cost[1]) {
                        bool buyFragFlag = true;
                        if (buyFragFlag) {
                            //碎片不够，转换为购买
                            int costItemId = data.cost[2];
                            // Example: 30 needed, 18 held and a price of 10 each give (30 - 18) *
                            // 10 = 120 of item cost[2]; the held fragments are not spent on this
                            // route.
                            int costItemNum = (data.cost[1] - curFrag) * data.cost[3];

                            PurchaseBuy(playerId, costItemId, costItemNum);
                        }
                        else {
                            ConfigTipsData msgData = ConfigTipsDataMgr.Get(10005);
                            MessageBox.Open(msgData.caption, msgData.content.Replace("\\n", "\n"), MessageBox.Mode.Ok);
                        }
                    }
                    else {
                        // With enough fragments, exactly cost[1] are deducted before the hero is
                        // created.
                        GameData.SetItemNum(data.cost[0], curFrag - data.cost[1]);
                        GameData.SucceedCreatePlayer(playerId);
                    }
                }

                break;
        }
    }

    //购买
    static void PurchaseBuy(int _playerId, int costItemId, int costItemNum) {
        // Buys a hero for costItemNum of costItemId. With enough held, a confirm box spends it.
        // When too little is held and the item is 2 or 1, the shortfall goes to a store purchase
        // inside the bind time, or else to a shop window. Any other item id with too little held
        // does nothing.
        int curGold = 0;
        curGold = GameData.GetItemNum(costItemId);

        int playerId = _playerId;

        if (curGold < costItemNum) {
            if (costItemId == 2) {
                // The purchase id is looked up from the shortfall; for example, a cost of 500 with
                // 320 held asks for 180.
                int purchaseId = ConfigPurchaseBindInfoDataMgr.GetPurchaseId(costItemId, costItemNum - curGold);
                ConfigPurchaseData purData = ConfigPurchaseDataMgr.Get(purchaseId);
                // The store route needs all four conditions: inside the bind time by the clock, a
                // nonzero purchase id, a found config and platform id 6. Otherwise tip 10008
                // offers the gold shop.
                if (ConfigConstantDataMgr.IsInPurchaseBindTime((int)Singleton<Clock>.Instance.seconds) && purchaseId != 0 && purData != null && GameDef.PlatformId == 6) {
                    string itemName = string.Empty;
                    TextPicture_UILabel.ReplaceItemId(purData.GetFirstItemId(), ref itemName);

                    ConfigTipsData msgData = ConfigTipsDataMgr.Get(10033);

                    // sdk_logic picks the flow. 0 buys only after the confirm box's OK. 1 shows
                    // the same box and also calls DelayClickBuyPlayer right away. 2 buys at once
                    // with no box. Any other value does nothing.
                    if (ConfigGiftDefaultDataMgr.sdk_logic == 0) {
                        MessageBox.Open(msgData.caption, string.Format(msgData.content, purData.name, purData.name, purData.GetFirstItemNum(), itemName).Replace("\\n", "\n"),
                            string.Format("￥ {0}元", purData.price / 100), null, MessageBox.Mode.Ok, (arr) => {
                                ConfigPurchaseDataMgr.CurPurchaseData = purData;
                                PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
                                PluginRequest.Instance.Purchase(purData, string.Empty);
                            });
                    } else if (ConfigGiftDefaultDataMgr.sdk_logic == 1) {
                        MessageBox.Open(msgData.caption, string.Format(msgData.content, purData.name, purData.name, purData.GetFirstItemNum(), itemName).Replace("\\n", "\n"),
                            string.Format("￥ {0}元", purData.price / 100), null, MessageBox.Mode.Ok, (arr) => {
                                ConfigPurchaseDataMgr.CurPurchaseData = purData;
                                PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
                                PluginRequest.Instance.Purchase(purData, string.Empty);
                            });
                        ConfigPurchaseDataMgr.CurPurchaseData = purData;
                        SingletonWindow<MainWindow>.Instance.DelayClickBuyPlayer();
                    } else if (ConfigGiftDefaultDataMgr.sdk_logic == 2) {
                        ConfigPurchaseDataMgr.CurPurchaseData = purData;
                        PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
                        PluginRequest.Instance.Purchase(purData, string.Empty);
                    }
                } else {
                    ConfigTipsData msgData = ConfigTipsDataMgr.Get(10008);
                    MessageBox.Open(msgData.caption, msgData.content.Replace("\\n", "\n"), MessageBox.Mode.OkCancel, (arr) => {
                            SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Gold, null, false);
                    });
                }
            } else if (costItemId == 1) {
                int purchaseId = ConfigPurchaseBindInfoDataMgr.GetPurchaseId(costItemId, costItemNum - curGold);
                ConfigPurchaseData purData = ConfigPurchaseDataMgr.Get(purchaseId);
                if (ConfigConstantDataMgr.IsInPurchaseBindTime((int)Singleton<Clock>.Instance.seconds) && purchaseId != 0 && purData != null && GameDef.PlatformId == 6) {
                    string itemName = string.Empty;
                    TextPicture_UILabel.ReplaceItemId(purData.GetFirstItemId(), ref itemName);

                    ConfigTipsData msgData = ConfigTipsDataMgr.Get(10033);

                    if (ConfigGiftDefaultDataMgr.sdk_logic == 0) {
                        MessageBox.Open(msgData.caption, string.Format(msgData.content, purData.name, purData.name, purData.GetFirstItemNum(), itemName).Replace("\\n", "\n"),
                            string.Format("￥ {0}元", purData.price / 100), null, MessageBox.Mode.Ok, (arr) => {
                                ConfigPurchaseDataMgr.CurPurchaseData = purData;
                                PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
                                PluginRequest.Instance.Purchase(purData, string.Empty);
                            });
                    } else if (ConfigGiftDefaultDataMgr.sdk_logic == 1) {
                        MessageBox.Open(msgData.caption, string.Format(msgData.content, purData.name, purData.name, purData.GetFirstItemNum(), itemName).Replace("\\n", "\n"),
                            string.Format("￥ {0}元", purData.price / 100), null, MessageBox.Mode.Ok, (arr) => {
                                ConfigPurchaseDataMgr.CurPurchaseData = purData;
                                PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
                                PluginRequest.Instance.Purchase(purData, string.Empty);
                            });
                        ConfigPurchaseDataMgr.CurPurchaseData = purData;
                        SingletonWindow<MainWindow>.Instance.DelayClickBuyPlayer();
                    } else if (ConfigGiftDefaultDataMgr.sdk_logic == 2) {
                        ConfigPurchaseDataMgr.CurPurchaseData = purData;
                        PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPlayer;
                        PluginRequest.Instance.Purchase(purData, string.Empty);
                    }
                } else {
                    ConfigTipsData msgData = ConfigTipsDataMgr.Get(10013);
                    MessageBox.Open(msgData.caption, msgData.content.Replace("\\n", "\n"), MessageBox.Mode.OkCancel, (arr) => {
                            SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond, null, false);
                    });
                } 
            }
        }
        else {
            // When enough is held, the confirm box shows the cost and the item name, with button
            // labels from multilingual entries 19 and 20.
            string itemName = string.Empty;
            TextPicture_UILabel.ReplaceItemId(costItemId, ref itemName);
            ConfigTipsData msgData = ConfigTipsDataMgr.Get(10008);
            MessageBox.Open(msgData.caption, string.Format(msgData.content, costItemNum, itemName).Replace("\\n", "\n"), ConfigMultilingualDataMgr.Get(19).value,
                ConfigMultilingualDataMgr.Get(20).value, MessageBox.Mode.OkCancel, (arr) =>
                {
                    // The new balance is computed from the count read before the box opened.
                    // Spending is then recorded for task progress and reported through ConsumeItem
                    // before the hero is created.
                    GameData.SetItemNum(costItemId, curGold - costItemNum);

                    if (costItemId == 2)
                    {
                        GameData.TaskAddSpendGold(costItemNum);
                        PluginRequest.Instance.ConsumeItem("2", "金币", costItemNum, "角色购买");
                    }
                    else if (costItemId == 1)
                    {
                        GameData.TaskAddSpendDiamond(costItemNum);
                        PluginRequest.Instance.ConsumeItem("1", "钻石", costItemNum, "角色购买");
                    }

                    GameData.SucceedCreatePlayer(playerId);
                });
        }
    }
    #endregion 规则

    public void SetMaskActive(bool active) {
        mask.SetActive(active);
    }

    public void SetDragActive(bool active) {
        drag.SetActive(active);
    }

    public void ShowUnlockEff() {
    }

    /// <summary>
    /// Each alert marker mirrors one condition. The Zhanluopai marker is always hidden, and the
    /// items marker shows only when the next strengthen is affordable and not everything is at max.
    /// </summary>
    public void RefleshTanhao() {
        bool showKingTanHao = GameData.kingData.CanLevelup();
        bool showCounselorTanHao = GameData.CanCounsellorCreateOrLevelup();
        bool showHeroTanHao = GameData.CanShowHeroTanHao();
        bool showRoleZhanPaoTanHao = false;
        bool showStrengthen = StrengthenWindow.CanPayNextStrengthen() && !StrengthenWindow.IsAllMax();
        

        TanhaoJunzhu.SetActive(showKingTanHao);
        TanhaoJunshi.SetActive(showCounselorTanHao);
        TanhaoHero.SetActive(showHeroTanHao);
        TanhaoZhanluopai.SetActive(showRoleZhanPaoTanHao);
        TanhaoItems.SetActive(showStrengthen);
    }
}
