/*
 * Runs the shop screen for the infinite run mode. It lists start-of-run items from config, lets
 * the player toggle which items to use and buy them, and shows the high score and reward-level
 * progress. On start it charges stamina ("tili") and switches the game state after a short delay.
 * OnStart caches the UI, and each activation runs Init, which builds one ShopItem row per
 * configured item. The start button runs OnClickStartGame, then _OnClickPlay, then OnPlay, then
 * the ChangeState coroutine. Rows share the toggle dictionary in ItemShopDataMgr and report plugin
 * purchases back through CurItemIndex and buyResultAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KupaoShopWindow : SingletonWindow<KupaoShopWindow>
{
    /// <summary>
    /// Set true by ShowDescPanel and false by OnClickInstrucMask, so it follows whether the
    /// instruction panel is showing.
    /// </summary>
    public static bool openInstruct = false;
    private UIScrollView m_scroll_view;
    private UIPanel m_scroll_panel;

    private GameObject m_ItemPrefab;
    private GameObject m_ItemList;
    private List<ShopItem> m_ShopItemList = new List<ShopItem>();
    /// <summary>
    /// Row i is placed at y = startPositionY - spacing * i. With the 125 spacing, row 2 sits at 205
    /// - 250 = -45. With intervalIos (120), row 2 sits at -35.
    /// </summary>
    private float startPositionY = 205f;
    private float interval = 125f;
    private float intervalIos = 120;

    public bool canClickGo = true;

    private UISprite icon;
    private UILabel score;
    private UILabel lb_tips;

    private UILabel LabBless;
    private GameObject descPanel;
    private UILabel instrucDesc;

    private UILabel LabBeiNum;

    /// <summary>
    /// The only construction step is passing the window layer to the base class.
    /// </summary>
    public KupaoShopWindow() : base(WindowDef.LayerType.Panel2)
    {
    }

    /// <summary>
    /// Index of the row whose buy was started most recently. _OnClickBuy sets it, and
    /// RewardForPurchase uses it to finish that row's purchase.
    /// </summary>
    private int curItemIndex;
    public int CurItemIndex
    {
        get { return curItemIndex; }
        set { curItemIndex = value; }
    }
    /// <summary>
    /// Replaced on every _OnClickBuy call with that call's callback, which may be null.
    /// RewardForPurchase reports Success through it after a plugin purchase.
    /// </summary>
    public System.Action<BuyResult> buyResultAction;
    /// <summary>
    /// Platform id 6 loads one bundle, and every other id loads the "_IOS" bundle. The same name is
    /// also the key passed to GuideWindow.DoGuide.
    /// </summary>
    public override string Bundle
    {
        get
        {
            if (GameDef.PlatformId == 6)
            {
                return "KupaoShopWindow";
            }
            else
            {
                return "KupaoShopWindow_IOS";
            }
        }
    }

    public override void Open()
    {
        base.Open();
    }

    /// <summary>
    /// Caches every widget that Init, RefreshReward and the click handlers dereference, so these
    /// lookups must have run before those methods are used.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        m_scroll_view = this.Find("AnchorCenter/SCV_Items").GetComponent<UIScrollView>();
        m_scroll_panel = this.Find("AnchorCenter/SCV_Items").GetComponent<UIPanel>();
        m_ItemPrefab = this.Find("AnchorCenter/ShopItem");
        m_ItemList = this.Find("AnchorCenter/SCV_Items/Item");
        this.score = this.Find("AnchorCenter/Bg/Top/score").GetComponent<UILabel>();
        lb_tips = this.Find("AnchorCenter/Bg/Top/lb_tips").GetComponent<UILabel>();
        LabBless = this.Find("AnchorBottom/lb_bless").GetComponent<UILabel>();

        descPanel = this.Find("AnchorCenter/instruc");
        instrucDesc = this.Find<UILabel>("AnchorCenter/instruc/desc");

        LabBeiNum = this.Find<UILabel>("AnchorCenter/Bg/Bei/num");

        mask_panel = Find("AnchorCenter/Panel");

        lb_history = this.Find<UILabel>("AnchorCenter/Bg/reward/dec/goal");
        lb_reward = this.Find<UILabel>("AnchorCenter/Bg/reward/num_dec/num");

        bar = this.Find<UISprite>("AnchorCenter/Bg/reward/bar_bg/bar");

        rewardDesc = Find("AnchorCenter/Bg/show_reward");
        // The slots are fixed at four. Children item_1..item_4 map to array indices 0..3, and
        // RefreshReward never touches more than these four.
        reward_icons = new UISprite[4];
        reward_nums = new UILabel[4];
        reward_items = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            reward_icons[i] = this.Find<UISprite>(string.Format("AnchorCenter/Bg/show_reward/item_{0}/ico", i + 1));
            reward_nums[i] = this.Find<UILabel>(string.Format("AnchorCenter/Bg/show_reward/item_{0}/num", i + 1));
            reward_items[i] = Find(string.Format("AnchorCenter/Bg/show_reward/item_{0}", i + 1));
        }

        // Button paths are fixed names in the bundle's hierarchy. A renamed node makes Find or
        // Register fail here.
        Register("AnchorCenter/Bg/Btn_return").onClick = OnClickClose;
        Register("AnchorBottom/btn_start").onClick = OnClickStartGame;
        Register("AnchorCenter/instruc/mask").onClick = OnClickInstrucMask;
        // The reward area uses onPress instead of onClick, so the reward details show only while
        // the area is held.
        this.Register(this.Find("AnchorCenter/Bg/reward")).onPress = this._OnClickPress;
    }

    private GameObject mask_panel;
    private UILabel lb_history;
    private UILabel lb_reward;
    private UISprite bar;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // Resets the shared toggle dictionary before Init, because every ShopItem row reads
            // its toggle state from it by item id.
            ItemShopDataMgr.InitInfiniteStartUsingItemDict();
            // OnPlay shows this mask to block input during the start transition. Hiding it here
            // makes a re-opened window usable again.
            mask_panel.SetActive(false);
            Init();

            // Default-gift offer: it runs only when the config has entries and no newbie guide is
            // pending. The entries are copied, shuffled by RandomSortList, and reduced to one by
            // GetData. The gift window opens only if CheckOpen accepts that entry.
            if (ConfigGiftDefaultDataMgr.KupaoShopDefaultGiftDatas.Count > 0 && !GuideWindow.HasNewbieGuide)
            {
                List<GiftBagWindow.GiftDefaultData> list = new List<GiftBagWindow.GiftDefaultData>();
                for (int i = 0; i < ConfigGiftDefaultDataMgr.KupaoShopDefaultGiftDatas.Count; i++)
                {
                    list.Add(ConfigGiftDefaultDataMgr.KupaoShopDefaultGiftDatas[i]);
                }
                GiftBagWindow.GiftDefaultData data = ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList(list));
                if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(data))
                {
                    SingletonWindow<GiftBagWindow>.Instance.Open();
                }
            }

            GuideWindow.DoGuide(Bundle);
        }

        // MainWindow is hidden while this window is active and reopened when it deactivates.
        if (active)
        {
            SingletonWindow<MainWindow>.Instance.Close();
        }
        else
        {
            SingletonWindow<MainWindow>.Instance.Open();
        }
    }

    private GameObject rewardDesc;
    private UISprite[] reward_icons;
    private UILabel[] reward_nums;
    private GameObject[] reward_items;
    private ConfigInfiniteRewardData data;

    /// <summary>
    /// Rebuilds the whole screen. Rows are appended to m_ShopItemList without clearing it, so
    /// OnClickClose calls RemoveAll to keep the next activation from adding duplicates.
    /// </summary>
    public void Init()
    {
        // ResetPosition first, then the fixed offset, clip region (640x580 at the origin) and zero
        // clip offset, so each opening starts scrolled to the top.
        m_scroll_view.ResetPosition();
        m_scroll_view.transform.localPosition = new Vector3(0, -80, 0);
        m_scroll_panel.baseClipRegion = new Vector4(0, 0, 640, 580);
        m_scroll_panel.clipOffset = new Vector2(0, 0);
        List<ConfigItemShopData> datalist = ConfigItemShopDataMgr.GetFlyAwayItemsList(IKupaoMode.Types.Infinite );

        for (int i = 0; i < datalist.Count; i++)
        {
            // Each row is a clone of the hidden template, parented under the scroll content. Its
            // index i is passed along so the row can register itself as CurItemIndex.
            var item = Utils.Instantiate(m_ItemPrefab, m_ItemList.transform, false);
            // Only platform ids 6 and 7 get an explicit position. For any other id the clone keeps
            // the template's local position.
            if (GameDef.PlatformId == 6)
            {
                item.transform.localPosition = new Vector3(7, startPositionY - interval * i, 0);
            }
            else if (GameDef.PlatformId == 7)
            {
                item.transform.localPosition = new Vector3(7, startPositionY - intervalIos * i, 0);
            }

            m_ShopItemList.Add(new ShopItem(item, datalist[i], i));
            item.SetActive(true);
        }

        // Hides the template so only the clones are visible.
        m_ItemPrefab.SetActive(false);

        score.text = string.Format("{0}", GameData.resultData.LastKuapoHighScore);

        // A timestamp of 0 means no record exists, so the tip is hidden. Otherwise the tip picks a
        // text by day difference: 0 gives the "just now" text, 1 to 30 gives the day count
        // (DiffDay 5 gives "5天前创建"), and more than 30 is capped at the 30-day text.
        if (GameData.resultData.KuapoHighScoreTimestamp == 0)
        {
            lb_tips.gameObject.SetActive(false);
        }
        else if (GameMgr.DiffDay(GameData.resultData.KuapoHighScoreTimestamp) == 0)
        {
            lb_tips.text = "刚刚创建";
        }
        else if (GameMgr.DiffDay(GameData.resultData.KuapoHighScoreTimestamp) >= 1 && GameMgr.DiffDay(GameData.resultData.KuapoHighScoreTimestamp) <= 30)
        {
            lb_tips.text = string.Format("{0}天前创建", GameMgr.DiffDay(GameData.resultData.KuapoHighScoreTimestamp));
        }
        else
        {
            lb_tips.text = "30天前创建";
        }


        RefleshBless();

        // Four rows fit in the clip region, so scrolling is turned on only when there are five or
        // more items.
        if (datalist.Count <= 4)
        {
            m_scroll_view.enabled = false;
        }
        else
        {
            m_scroll_view.enabled = true;
        }

        descPanel.SetActive(false);

        RefreshReward();
    }

    /// <summary>
    /// state is true on press and false on release, so the reward details follow the finger.
    /// </summary>
    private void _OnClickPress(GameObject go, bool state)
    {
        rewardDesc.SetActive(state);
    }

    /// <summary>
    /// Shows the next reward level's target. If the current level is below the config count it uses
    /// level + 1, otherwise the last level. With a count of 10, level 3 reads Get(4), and levels 10
    /// and above read Get(10).
    /// </summary>
    public void RefreshReward()
    {
        if (GameData.resultData.CurInfiniteRewardLv >= ConfigInfiniteRewardDataMgr.GetCount())
        {
            data = ConfigInfiniteRewardDataMgr.Get(ConfigInfiniteRewardDataMgr.GetCount());
        }
        else
        {
            data = ConfigInfiniteRewardDataMgr.Get(GameData.resultData.CurInfiniteRewardLv + 1);
        }
        lb_history.text = data.score + "";
        // Shows "current/total" levels, for example "3/10".
        lb_reward.text = string.Format("{0}/{1}", GameData.resultData.CurInfiniteRewardLv, ConfigInfiniteRewardDataMgr.GetCount());
        // The float cast avoids integer division. A high score of 1500 against a target of 3000
        // gives 0.5.
        bar.fillAmount = (float)GameData.resultData.LastKuapoHighScore / data.score;
        // There are only four reward slots. Unused slots are hidden and used ones shown, and a
        // level with more than four rewards leaves the slots unchanged.
        if (data.GetRewardList().Count <= 4)
        {
            for (int i = data.GetRewardList().Count; i < 4; i++)
            {
                reward_items[i].SetActive(false);
            }

            for (int i = 0; i < data.GetRewardList().Count; i++)
            {
                reward_items[i].SetActive(true);
                reward_icons[i].spriteName = ConfigItemDataMgr.Get(data.GetRewardList()[i].id).icon;
                reward_nums[i].text = string.Format("{0}", data.GetRewardList()[i].num);
            }
        }

        // Details stay hidden until the reward area is pressed.
        rewardDesc.SetActive(false);

    }

    /// <summary>
    /// Close runs before RemoveAll, so the rows are destroyed after the window starts closing. The
    /// next activation's Init then builds a fresh list.
    /// </summary>
    public void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
        RemoveAll();

        if (KupaoResultWindow.HasReturnToMainShop)
        {
            KupaoResultWindow.HasReturnToMainShop = false;
        }

        // The callback passed to ShowSubWindow offers a city default gift, using the same copy,
        // shuffle and pick steps as OnActive, and then re-initialises MainWindow's gm.
        SingletonWindow<MainWindow>.Instance.ShowSubWindow(false, null, ()=>
        {
            if (ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas.Count > 0)
            {
                Logger.Debug("ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas.Count == " + ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas.Count);
                List<GiftBagWindow.GiftDefaultData> list = new List<GiftBagWindow.GiftDefaultData>();
                for (int i = 0; i < ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas.Count; i++)
                {
                    list.Add(ConfigGiftDefaultDataMgr.CityWindowDefaultGiftDatas[i]);
                }
                GiftBagWindow.GiftDefaultData data = ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList(list));

                // Both the debug log and the open check guard against GetData returning null.
                if (data != null)
                {
                    Logger.Debug("data == " + data.BundleId + " Open_lv = " + data.Open_lv);
                }

                if (data != null && SingletonWindow<GiftBagWindow>.Instance.CheckOpen(data))
                {
                    SingletonWindow<GiftBagWindow>.Instance.Open();
                }

            }
            SingletonWindow<MainWindow>.Instance.gm.Init();
        });     
    }

    /// <summary>
    /// Stamina gate: it applies only when tili_infinite is 0. If stamina is below the configured
    /// cost, the method shows an offer and returns without starting. If stamina is enough, or the
    /// infinite flag is set, it goes on to _OnClickPlay.
    /// </summary>
    private void OnClickStartGame(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();

        if (GameData.globalData.tili_infinite == 0)
        {
            int tiliCost = ConfigConstantDataMgr.GetInt("tili_wujing_cost");

            if (GameData.globalData.tili < tiliCost)
            {
                // When an ad reward is available, the box uses the ads mode, and its OK callback
                // opens the stamina tab of the shop.
                if (GameData.globalData.CanAdFreeTiliReward())
                {
                    ConfigTipsData cData = ConfigTipsDataMgr.Get(10064);
                    MessageBox.Open(
                        cData.caption,
                        cData.content.Replace("\\n", "\n"),
                        MessageBox.Mode.OkCancelAds,
                        o =>
                        {
                            SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
                        },
                        null,
                        () =>
                        {

                        });
                }
                else
                {
                    // Otherwise the box offers purchase 40060403. The label shows price / 100 by
                    // integer division, so 600 displays 6.
                    ConfigTipsData data = ConfigTipsDataMgr.Get (10067);
                    ConfigPurchaseData purData = ConfigPurchaseDataMgr.Get(40060403);
                    MessageBox.Open(
                        data.caption,
                        data.content,
                        string.Format("{0}元购买", purData.price / 100),
                        ConfigMultilingualDataMgr.Get(13).value,
                        MessageBox.Mode.Ok,
                        o =>
                        {
                            // CurPurchaseData and purchaseAction tell the plugin response which
                            // purchase is pending and which handler to run. RewardForBuySuperTili
                            // reads CurPurchaseData back and sets tili_infinite for this id.
                            ConfigPurchaseDataMgr.CurPurchaseData = purData;
                            PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuySuperTili;
                            PluginRequest.Instance.Purchase(purData, string.Empty);

                        },
                        null,
                        () => {
                            SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
                        }
                        );
                }
                // Prevents the run from starting while stamina is short.
                return;
            }
        }

        _OnClickPlay();
    }

    /// <summary>
    /// Adds up the prices of items that are toggled on but not owned (count 0 or less). Two such
    /// items priced 20 and 30 give total 50. curNum ends up as the balance of the price type of the
    /// last matching row.
    /// </summary>
    private void _OnClickPlay()
    {
        int total = 0;
        int curNum = 0;

        List<int> idlist = new List<int>(ItemShopDataMgr.InfiniteStartUsingItemDict.Keys);
        for (int i = 0; i < idlist.Count; i++)
        {
            if (ItemShopDataMgr.InfiniteStartUsingItemDict[idlist[i]] && GameData.GetItemNum(idlist[i] ) <= 0)
            {
                for (int j = 0; j < m_ShopItemList.Count; j++)
                {
                    if (m_ShopItemList[j].m_data.GetItemId() == idlist[i])
                    {
                        total += m_ShopItemList[j].m_data.price;
                        curNum = GameData.GetItemNum(m_ShopItemList[j].m_data.price_type);
                    }
                }
            }
        }

        // A missing toggled item triggers a confirmation. If the balance is short, a discounted
        // bundle or the diamond shop is offered. If the balance covers the total, every missing
        // item is bought and the run starts.
        if (total > 0)
        {
            //提示是否花钻石购买道具
            ConfigTipsData data = ConfigTipsDataMgr.Get(10066);
            MessageBox.Open(
                data.caption,
                string.Format(data.content.Replace("\\n", "\n"), total),
                MessageBox.Mode.OkCancel,
                o =>
                {
                    // The shortfall is total - curNum. A balance of 10 against a total of 50 asks
                    // GetPurchaseId for a type-1 bundle covering 40.
                    if (curNum < total)
                    {
                        //购买钻石

                        //寻找合适的打折礼包
                        int giftId = ConfigPurchaseBindInfoDataMgr.GetPurchaseId(1, total - curNum);
                        ConfigPurchaseData pdata = ConfigPurchaseDataMgr.Get(giftId);
                        // The bundle is offered only inside the bind time window, when a bundle
                        // was found and exists in config, and on platform id 6. Any other case
                        // falls back to the diamond shop tip.
                        if (ConfigConstantDataMgr.IsInPurchaseBindTime((int)Clock.Instance.seconds) && giftId != 0 && pdata != null && GameDef.PlatformId == 6)
                        {
                            ConfigTipsData tData = ConfigTipsDataMgr.Get(10024);                           
                            MessageBox.Open(
                                    tData.caption,
                                    string.Format(tData.content, pdata.name, pdata.price / 100, pdata.GetFirstItemNum()).Replace("\\n", "\n"),
                                    string.Format("￥ {0}元", pdata.price / 100),
                                    null,
                                    MessageBox.Mode.Ok,
                                    _ =>
                                    {
                                        ConfigPurchaseDataMgr.CurPurchaseData = pdata;
                                        // Action_AutoBuyProp routes the purchase result to
                                        // RewardForAutoBuyProp, which buys the missing items and
                                        // then starts the run.
                                        PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_AutoBuyProp;
                                        PluginRequest.Instance.Purchase(pdata, string.Empty);
                                    },
                                    null,
                                    () =>
                                    {
                                            }
                                );
                        }
                        else
                        {
                            // Reuses the captured data variable for the fallback tip. Its final
                            // callback starts the run without buying.
                            data = ConfigTipsDataMgr.Get(10013);
                            MessageBox.Open(
                                data.caption,
                                data.content.Replace("\\n", "\n"),
                                MessageBox.Mode.Ok,
                                _ =>
                                {
                        //打开钻石购买界面
                        if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                                    {
                                        SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
                                    }
                                    else if (SingletonWindow<ShopWindow>.Instance != null)
                                    {
                                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
                                    }
                                },
                                null,
                                () =>
                                {
                                    OnPlay();
                                }
                            );
                        }
                    }
                    else
                    {
                        // The balance covers the total, so each missing toggled item is bought
                        // through its row with no callback. Each row rechecks its own price
                        // against the balance.
                        for (int i = 0; i < idlist.Count; i++)
                        {
                            if (ItemShopDataMgr.InfiniteStartUsingItemDict[idlist[i]] && GameData.GetItemNum(idlist[i]) <= 0)
                            {
                                for (int j = 0; j < m_ShopItemList.Count; j++)
                                {
                                    if (m_ShopItemList[j].m_data.GetItemId() == idlist[i])
                                    {
                                        //最后检查已经使用的道具，并购买
                                        m_ShopItemList[j]._OnClickBuy(null, null);
                                    }
                                }
                            }
                        }
                        OnPlay();
                    }
                },
                null,
                () =>
                {
                    // The outer box's final callback starts the run without buying anything.
                    OnPlay();
                }
            );
        }
        else
        {
            OnPlay();
        }
    }

    /// <summary>
    /// Before charging stamina, when no blessing is active, each toggled bless row that has at
    /// least one item goes through _OnClickBuy. That path consumes one owned item and rolls a
    /// blessing through SucceedBuyBless.
    /// </summary>
    private void OnPlay()
    {
        if (GameData.globalData.bless_infinite == 0)
        {
            List<int> idlist = new List<int>(ItemShopDataMgr.InfiniteStartUsingItemDict.Keys);
            for (int i = 0; i < idlist.Count; i++)
            {
                if (ItemShopDataMgr.InfiniteStartUsingItemDict[idlist[i]] && GameData.GetItemNum(idlist[i]) > 0)
                {
                    for (int j = 0; j < m_ShopItemList.Count; j++)
                    {
                        if (m_ShopItemList[j].m_data.GetItemId() == idlist[i] && m_ShopItemList[j].m_data.bless != 0)
                        {
                            m_ShopItemList[j]._OnClickBuy(null, null);
                        }
                    }
                }
            }
        }

        //开始扣除仙桃， 显示消耗特效
        int tiliCost = ConfigConstantDataMgr.GetInt("tili_wujing_cost");
        // With a cost above 0, stamina is deducted and reported only when tili_infinite is 0. Task
        // spending counts the cost either way. The mask blocks input until the state change.
        if (tiliCost > 0)
        {
            if (GameData.globalData.tili_infinite == 0)
            {
                GameData.globalData.tili -= tiliCost;
		        PluginRequest.Instance.ConsumeItem("3", "仙桃", tiliCost, "无尽消耗");
            }
            GameData.TaskAddSpendTili(tiliCost);

            mask_panel.SetActive(true);
            Singleton<AssetMgr>.Instance.LoadEffect("ui_xiantaofei_effect01", (prefab) =>
            {
                // The effect loads asynchronously, so the window instance is checked again before
                // the effect is attached to it.
                if (SingletonWindow<KupaoShopWindow>.Instance != null)
                {
                    Utils.Instantiate(prefab, SingletonWindow<KupaoShopWindow>.Instance.m_wnd.transform, false);
                }
            });

            StartCoroutine(ChangeState());
        }
        else
        {
            StartCoroutine(ChangeState());
        }
    }

    /// <summary>
    /// Plays the consume sound, waits 1.6 s, logs the start event and switches to the run state. It
    /// then clears KupaoResultWindow's return flag.
    /// </summary>
    IEnumerator ChangeState()
    {
        AudioManager.PlayConsumeTiliSnd();
		yield return new WaitForSeconds(1.6f);
        PluginRequest.Instance.OnEvent("无尽模式开始");
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Kupao");

        if (KupaoResultWindow.HasReturnToMain == true)
        {
            KupaoResultWindow.HasReturnToMain = false;
        }
    }

    /// <summary>
    /// Unloading unused assets happens only when rows were actually destroyed.
    /// </summary>
    public void RemoveAll()
    {
        if (m_ShopItemList.Count > 0)
        {
            for (int i = 0; i < m_ShopItemList.Count; i++)
            {
                m_ShopItemList[i].Destroy();
            }
            m_ShopItemList.Clear();
			Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// The blessing label shows only when bless_infinite is nonzero, with text and icon from that
    /// buff's config. It always ends by refreshing the multiplier number.
    /// </summary>
    public void RefleshBless()
    {
        LabBless.gameObject.SetActive(GameData.globalData.bless_infinite != 0);
        if (LabBless.gameObject.activeSelf)
        {
            ConfigBuffData data = ConfigBuffDataMgr.Get(GameData.globalData.bless_infinite);
            LabBless.text = data.desc;
            LabBless.transform.Find("icon").gameObject.GetComponent<UISprite>().spriteName = data.icon;
        }
        RefleshBeiNum();
    }

    /// <summary>
    /// 奖励
    /// </summary>
    /// <param name="data"></param>
    public void RewardForPurchase(ConfigPurchaseData data)
    {
        // Finishes a plugin purchase for the row at CurItemIndex with BuySuc, so the currency is
        // deducted and the item granted as for a normal buy. It then reports Success to the stored
        // callback, if there is one.
        SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypePurchase, null, ConfigMultilingualDataMgr.Get(89).value, string.Empty);
        m_ShopItemList[CurItemIndex].BuySuc();
        if (buyResultAction != null)
        {
            buyResultAction(BuyResult.Success);
        }
    }

    /// <summary>
    /// Runs after the bundle offered in _OnClickPlay is bought. It buys each toggled item still
    /// missing, and starts the run only once the reward window closes.
    /// </summary>
    public void RewardForAutoBuyProp(ConfigPurchaseData data)
    {
        SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypePurchase, null, ConfigMultilingualDataMgr.Get(89).value, string.Empty);

        List<int> idlist = new List<int>(ItemShopDataMgr.InfiniteStartUsingItemDict.Keys);
        for (int i = 0; i < idlist.Count; i++)
        {
            if (ItemShopDataMgr.InfiniteStartUsingItemDict[idlist[i]] && GameData.GetItemNum(idlist[i]) <= 0)
            {
                for (int j = 0; j < m_ShopItemList.Count; j++)
                {
                    if (m_ShopItemList[j].m_data.GetItemId() == idlist[i])
                    {
                        //最后检查已经使用的道具，并购买
                        m_ShopItemList[j]._OnClickBuy(null, null);
                    }
                }
            }
        }

        SingletonWindow<RewardWindow>.Instance.AddCloseHandle(()=>
        {
            OnPlay();
        });
    }

    /// <summary>
    /// Fills the instruction text from multilingual entry 94, turning literal "\n" sequences into
    /// line breaks.
    /// </summary>
    public void ShowDescPanel()
    {
        descPanel.SetActive(true);
        openInstruct = true;
        instrucDesc.text = ConfigMultilingualDataMgr.Get(94).value.Replace("\\n", "\n");
    }

    public void OnClickInstrucMask(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        descPanel.SetActive(false);
        openInstruct = false;
    }

    /// <summary>
    /// Only buff ids from 26000 to 26999 supply a number, taken from the buff value truncated to
    /// int, so 2.7 shows 2. Other buffs and no buff show 0. The label is green when the number is
    /// above 0 and white otherwise.
    /// </summary>
    private void RefleshBeiNum()
    {
        int num = 0;
        if (GameData.globalData.bless_infinite != 0)
        {
            ConfigBuffData data = ConfigBuffDataMgr.Get(GameData.globalData.bless_infinite);
            if (data.id >= 26000 && data.id <= 26999)
            {
                num = (int)data.value;
            }
        }

        LabBeiNum.color = num <= 0 ? Color.white : Color.green;
        LabBeiNum.text = num + string.Empty;
    }

	/// <summary>
	/// Used by the sdk_logic 1 path of _OnClickBuy after it sets CurPurchaseData.
	/// </summary>
	public void DelayClickBuy()
	{
		StartCoroutine(ClickBuyProp());
	}
	
	private IEnumerator ClickBuyProp()
	{
		yield return new WaitForSeconds(1.6f);
		// After 1.6 s, the purchase starts on its own only if a MessageBox is still open, using
		// Action_BuyPorp and the stored CurPurchaseData.
		if (SingletonWindow<MessageBox>.Instance != null && SingletonWindow<MessageBox>.Instance.IsOpened)
		{
			PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPorp;
			PluginRequest.Instance.Purchase(ConfigPurchaseDataMgr.CurPurchaseData, string.Empty);
		}

      
	}

    /// <summary>
    /// Rolls a random blessing buff for the item and refreshes the labels. isBuy is true only when
    /// currency was spent, and only then are the spend and purchase reported to the plugin.
    /// </summary>
    private void SucceedBuyBless(int itemId, int price_type, int price, bool isBuy)
    {
        GameData.globalData.bless_infinite = ConfigBlessDataMgr.GetRandomBuffIdByItemId(itemId);
        RefleshBless();

        if (isBuy)
        {
            ConfigItemData cData = ConfigItemDataMgr.Get(price_type);
            PluginRequest.Instance.ConsumeItem(price_type.ToString(), cData.name, price, "购买祝福");
            PluginRequest.Instance.BuyItem(itemId.ToString(), "无尽_购买祝福", 1, price, cData.name, "无尽祝福");
        }
    }

    /// <summary>
    /// Works from CurPurchaseData, not the parameter. Ids 40060403 and 40070407 set tili_infinite
    /// to 1, which makes OnClickStartGame and OnPlay skip the stamina charge.
    /// </summary>
    public void RewardForBuySuperTili(ConfigPurchaseData m_cpd)
    {
        ConfigPurchaseData data = ConfigPurchaseDataMgr.CurPurchaseData;

        SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypePurchase, null, ConfigMultilingualDataMgr.Get(22).value, string.Empty);
        if (data.id == 40060403 || data.id == 40070407)
        {
            GameData.globalData.tili_infinite = 1;
        }
        // For limited purchases, the buy count is kept per day. A buy on the same day as the
        // stored timestamp increments the count. A buy on another day resets it to 1 with the
        // current time. The first buy creates the record with a count of 1.
        if (data.quota != 0)
        {
            PurchaseData purchaseData = GameData.GetPurchaseDataById(data.id);
            if (purchaseData != null)
            {
                if (GameMgr.DiffDay(purchaseData.buy_timestamp) == 0)
                {
                    purchaseData.buy_num = purchaseData.buy_num + 1;

                    GameData.SetPurchaseData(purchaseData.purchase_id, purchaseData.buy_num);
                }
                else
                {
                    GameData.SetPurchaseData(purchaseData.purchase_id, (int)Clock.Instance.seconds, 1);

                }
            }
            else
            {
                GameData.SetPurchaseData(data.id, (int)Clock.Instance.seconds, 1);
            }
        }
    }

    /// <summary>
    /// Lets the guide trigger the start flow without a button object.
    /// </summary>
    public void GuideClickStartGame()
    {
        OnClickStartGame(null);
    }

    /// <summary>
    /// One shop row: it binds the cloned prefab's widgets to a config entry and handles buying,
    /// toggling and the blessing info button.
    /// </summary>
    private class ShopItem
    {
        private UILabel name;
        private UILabel desc;
        private UISprite icon;
        private UISprite buy_icon;

        private GameObject buy;
        private GameObject use;
        private GameObject use_flag;

        private UILabel lb_count;
        private UILabel lb_price;
        private GameObject m_panel;
        private GameObject LabBless;
        public ConfigItemShopData m_data;
        private int m_index;
        private GameObject sp_des;
        private UILabel lb_tip;
        private UISprite bIcon;
        /// <summary>
        /// Child paths must match the template prefab. Click handlers are bound here and the
        /// display is filled once with Init.
        /// </summary>
        public ShopItem(GameObject panel, ConfigItemShopData data, int index)
        {
            m_panel = panel;
            m_data = data;
            m_index = index;

            this.name = Utils.Find(m_panel, "name").GetComponent<UILabel>();
            this.desc = Utils.Find(m_panel, "desc").GetComponent<UILabel>();
            this.lb_count = Utils.Find(m_panel, "count").GetComponent<UILabel>();
            this.lb_price = Utils.Find(m_panel, "btn_buy/Label").GetComponent<UILabel>();
            this.lb_tip = Utils.Find(m_panel, "BTN_Open/Label").GetComponent<UILabel>();
            this.icon = Utils.Find(m_panel, "Icon").GetComponent<UISprite>();
            this.bIcon = Utils.Find(m_panel, "btn_buy/Icon").GetComponent<UISprite>();
            // buy_icon and bIcon refer to the same sprite, so one sets its sprite and the other
            // its visibility.
            this.buy_icon = Utils.Find(m_panel, "btn_buy/Icon").GetComponent<UISprite>();
            this.buy = Utils.Find(m_panel, "btn_buy");
            this.use = Utils.Find(m_panel, "BTN_Open");
            this.use_flag = Utils.Find(m_panel, "BTN_Open/BG");
            this.sp_des = Utils.Find(m_panel, "sp_des");

            UIEventListener.Get(buy).onClick = OnClickBuy;
            UIEventListener.Get(use).onClick = _OnUseFlagClick;
            UIEventListener.Get(sp_des).onClick = _OnClickDesc;
            Init();
        }

        /// <summary>
        /// Redraws the row from config and current counts. The count label is hidden at 0. use is
        /// assigned twice, and the later bless check decides it, so bless rows never show the
        /// toggle.
        /// </summary>
        public void Init()
        {
            int itemId = m_data.GetItemId();
            int itemNum = GameData.GetItemNum(itemId);
            name.text = m_data.name;
            desc.text = m_data.desc;
            lb_price.text = string.Format("{0}", m_data.price);
            if (m_data.bless != 0)
            {
                lb_tip.text = ConfigMultilingualDataMgr.Get(85).value;
            }
            else
            {
                lb_tip.text = ConfigMultilingualDataMgr.Get(86).value;
            }
            lb_count.gameObject.SetActive(itemNum != 0);
            lb_count.text = string.Format("{0}", itemNum);
            icon.spriteName = m_data.icon;
            use.SetActive(m_data.use_flag >= 0);
            buy_icon.spriteName = ConfigItemDataMgr.Get(m_data.price_type).icon;

            // The toggle indicator mirrors the shared dictionary entry for this item id.
            use_flag.SetActive(ItemShopDataMgr.InfiniteStartUsingItemDict[itemId]);
            sp_des.SetActive(m_data.bless != 0);
            // Normal items always show a price. Bless items show one only when none are owned,
            // because an owned bless item is consumed instead of bought.
            lb_price.gameObject.SetActive(m_data.bless == 0 || (m_data.bless != 0 && itemNum <= 0));
            bIcon.gameObject.SetActive(lb_price.gameObject.activeSelf);
            use.SetActive(m_data.bless == 0);
        }

        public void OnClickBuy(GameObject go)
        {
            AudioManager.PlayBtnClickSnd();
            _OnClickBuy(go, null);
        }

        /// <summary>
        /// Only price types 1 and 2 are handled. The row index and callback are stored on the
        /// window first, so plugin purchase results can reach this row.
        /// </summary>
        public void _OnClickBuy(GameObject go, System.Action<BuyResult> cb)
        {
            if (m_data.price_type != 1 && m_data.price_type != 2)
                return;

            SingletonWindow<KupaoShopWindow>.Instance.CurItemIndex = m_index;
            SingletonWindow<KupaoShopWindow>.Instance.buyResultAction = cb;

            int curPriceTypeNum = GameData.GetItemNum(m_data.price_type);
            int itemId = m_data.GetItemId();
            int itemNum = GameData.GetItemNum(itemId);
            // Normal items, and bless items with none owned, are paid for. Bless items already
            // owned are consumed in the branch further down.
            if (m_data.bless == 0 || (m_data.bless != 0 && itemNum <= 0))//祝福道具的话，要保证未有祝福之前继续购买
            {
                // Short on currency. Price 100 with a balance of 30 asks GetPurchaseId for a
                // bundle covering 70.
                if (curPriceTypeNum < m_data.price)
                {
                    if (m_data.price_type == 2)
                    {                       
                        //寻找合适的打折礼包
                        int giftId = ConfigPurchaseBindInfoDataMgr.GetPurchaseId(m_data.price_type, m_data.price - curPriceTypeNum);
                        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(giftId);
                        if (ConfigConstantDataMgr.IsInPurchaseBindTime((int)Clock.Instance.seconds) && giftId != 0 && data != null && GameDef.PlatformId == 6)
                        {
                            ConfigTipsData tData = ConfigTipsDataMgr.Get(10025);
                            // sdk_logic chooses the flow. 0 shows the offer, with its final
                            // callback reporting Fail. 1 shows the offer and also auto-starts the
                            // purchase after a delay. 2 buys at once without a dialog.
                            if (ConfigGiftDefaultDataMgr.sdk_logic == 0)
                            {
                                MessageBox.Open(
                                       tData.caption,
                                       string.Format(tData.content, data.name, data.price / 100, data.GetFirstItemNum()).Replace("\\n", "\n"),
                                       string.Format("￥ {0}元", data.price / 100),
                                       null,
                                       MessageBox.Mode.Ok,
                                       _ =>
                                       {
                                           ConfigPurchaseDataMgr.CurPurchaseData = data;
                                           PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPorp;
                                           PluginRequest.Instance.Purchase(data, string.Empty);
                                       },
                                       null,
                                       () =>
                                       {
                                           if (cb != null)
                                               cb(BuyResult.Fail);
                                       }
                                   );
                            }
                            else if (ConfigGiftDefaultDataMgr.sdk_logic == 1)
                            {
                                MessageBox.Open(
                                       tData.caption,
                                       string.Format(tData.content, data.name, data.price / 100, data.GetFirstItemNum()).Replace("\\n", "\n"),
                                       string.Format("￥ {0}元", data.price / 100),
                                       null,
                                       MessageBox.Mode.Ok,
                                       _ =>
                                       {
                                           ConfigPurchaseDataMgr.CurPurchaseData = data;
                                           // The OK button in this flow uses Action_TreasureBox,
                                           // while the delayed auto-purchase uses Action_BuyPorp.
                                           PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_TreasureBox;
                                           PluginRequest.Instance.Purchase(data, string.Empty);
                                       },
                                       null,
                                       null
                                   );

                                ConfigPurchaseDataMgr.CurPurchaseData = data;
                                SingletonWindow<KupaoShopWindow>.Instance.DelayClickBuy();
                            }
                            else if (ConfigGiftDefaultDataMgr.sdk_logic == 2)
                            {
                                ConfigPurchaseDataMgr.CurPurchaseData = data;
                                PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPorp;
                                PluginRequest.Instance.Purchase(data, string.Empty);
                            }
                        }
                        else
                        {
                            ConfigTipsData preData = ConfigTipsDataMgr.Get(10008);
                            MessageBox.Open(
                                preData.caption,
                                preData.content.Replace("\\n", "\n"),
                                MessageBox.Mode.OkCancel,
                                _ =>
                                {
                        //打开金币购买界面
                        if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                                    {
                                        SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Gold);
                                    }
                                    else if (SingletonWindow<ShopWindow>.Instance != null)
                                    {
                                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Gold);
                                    }
                                }
                            );

                            // Interrupt is reported as soon as the gold-shop tip opens, without
                            // waiting for the player's choice.
                            if (cb != null)
                                cb(BuyResult.Interrupt);
                        }
                    }
                    else
                    {
                        //寻找合适的打折礼包
                        int giftId = ConfigPurchaseBindInfoDataMgr.GetPurchaseId(m_data.price_type, m_data.price - curPriceTypeNum);
                        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(giftId);
                        if (ConfigConstantDataMgr.IsInPurchaseBindTime((int)Clock.Instance.seconds) && giftId != 0 && data != null && GameDef.PlatformId == 6)
                        {
                            // The tip text depends on whether a callback was passed, using 10031
                            // when it was and 10024 when it was not.
                            ConfigTipsData tData;
                            if (cb != null)
                            {
                                tData = ConfigTipsDataMgr.Get(10031);
                            }
                            else
                            {
                                tData = ConfigTipsDataMgr.Get(10024);
                            }
                            MessageBox.Open(
                                    tData.caption,
                                    string.Format(tData.content, data.name, data.price / 100, data.GetFirstItemNum()).Replace("\\n", "\n"),
                                    string.Format("￥ {0}元", data.price / 100),
                                    null,
                                    MessageBox.Mode.Ok,
                                    _ =>
                                    {
                                        ConfigPurchaseDataMgr.CurPurchaseData = data;
                                        PluginResponse.Instance.purchaseAction = PluginResponse.PurchaseAction.Action_BuyPorp;
                                        PluginRequest.Instance.Purchase(data, string.Empty);
                                    },
                                    null,
                                    () =>
                                    {
                                        if (cb != null)
                                            cb(BuyResult.Fail);
                                    }
                                );
                        }
                        else
                        {
                            ConfigTipsData preData = ConfigTipsDataMgr.Get(10013);
                            MessageBox.Open(
                                preData.caption,
                                preData.content.Replace("\\n", "\n"),
                                MessageBox.Mode.Ok,
                                _ =>
                                {
                        //打开钻石购买界面
                        if (SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                                    {
                                        SingletonWindow<ShopWindow>.Instance.SwitchToType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
                                    }
                                    else if (SingletonWindow<ShopWindow>.Instance != null)
                                    {
                                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond);
                                    }
                                },
                                null,
                                () =>
                                {
                                    if (cb != null)
                                        cb(BuyResult.Fail);
                                }
                            );
                        }
                    }
                }
                else
                {
                    // Enough currency, so the purchase completes locally at once.
                    BuySuc();
                    if (cb != null)
                        cb(BuyResult.Success);
                }
            }
            else if (m_data.bless != 0 && itemNum > 0)
            {
                // Consumes one owned bless item and rolls a blessing with isBuy false, so no
                // currency is charged or reported.
                GameData.SetItemNum(itemId, itemNum - 1);
                SingletonWindow<KupaoShopWindow>.Instance.SucceedBuyBless(m_data.GetItemId(), m_data.price_type, m_data.price, false);

                Init();
                if (cb != null)
                    cb(BuyResult.Success);
            }
            else
            {
                Logger.Error("error!");
            }
        }

        private void _OnUseFlagClick(GameObject go)
        {
            AudioManager.PlayBtnClickSnd();
            // Flips the use toggle in the shared dictionary that _OnClickPlay, OnPlay and
            // RewardForAutoBuyProp read.
            ItemShopDataMgr.InfiniteStartUsingItemDict[m_data.GetItemId()] = !ItemShopDataMgr.InfiniteStartUsingItemDict[m_data.GetItemId()];
            use_flag.SetActive(ItemShopDataMgr.InfiniteStartUsingItemDict[m_data.GetItemId()]);
        }

        private void _OnClickDesc(GameObject go)
        {
            AudioManager.PlayBtnClickSnd();
            SingletonWindow<KupaoShopWindow>.Instance.ShowDescPanel();
        }

        /// <summary>
        /// Deducts the price and counts the spend: price type 2 as gold, 1 as diamond. A normal
        /// item is switched on if it was off, GetItemNum() units are added, and the spend is
        /// reported. A bless item grants no item; it rolls a blessing with isBuy true instead.
        /// </summary>
        public void BuySuc()
        {
            GameData.SetItemNum(m_data.price_type, GameData.GetItemNum(m_data.price_type) - m_data.price);
            if (m_data.price_type == 2)
            {
                GameData.TaskAddSpendGold(m_data.price);
            }
            else if (m_data.price_type == 1)
            {
                GameData.TaskAddSpendDiamond(m_data.price);
            }
            if (m_data.bless == 0)
            {
                if (!ItemShopDataMgr.InfiniteStartUsingItemDict[m_data.GetItemId()])
                {
                    ItemShopDataMgr.InfiniteStartUsingItemDict[m_data.GetItemId()] = true;
                    // Init runs before AddItem, so the count label is refreshed again on the next
                    // lines.
                    Init();
                }
                GameData.AddItem(m_data.GetItemId(), m_data.GetItemNum());
                lb_count.gameObject.SetActive(m_data.bless == 0 && GameData.GetItemNum(m_data.GetItemId()) != 0);
                lb_count.text = string.Format("{0}", GameData.GetItemNum(m_data.GetItemId()));

                ConfigItemData data = ConfigItemDataMgr.Get(m_data.GetItemId());
                ConfigItemData cost = ConfigItemDataMgr.Get(m_data.price_type);
                PluginRequest.Instance.ConsumeItem(m_data.price_type.ToString(), cost.name, m_data.price, "无尽_购买" + data.name);
                PluginRequest.Instance.BuyItem(m_data.id.ToString(), "无尽_" + data.name, 1, m_data.price, cost.name, "无尽开局道具");
            }
            else
            {
                SingletonWindow<KupaoShopWindow>.Instance.SucceedBuyBless(m_data.GetItemId(), m_data.price_type, m_data.price, true);
            }
        }

        public void Destroy()
        {
            Utils.SafeDestroy(ref m_panel);
        }
    }
}
