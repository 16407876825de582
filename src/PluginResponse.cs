/*
 * Receives results from the native platform side (login, purchase, purchase restore, ad viewing
 * and sharing) and routes each one to whichever game window is open so it can grant or refuse the
 * reward. The component registers itself as the static Instance in Awake. Before a platform
 * request, callers record the pending kind in purchaseAction, curAdRewardType or
 * curShareRewardType, and the callbacks switch on that stored kind; a second request made before
 * the first one answers overwrites it. Restore results go through RestorePurchaseSuc, which
 * collects the ids and replays them one at a time through RewardForPurchase, starting each next
 * reward when the previous window or box is closed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Must sit on a scene object so that Awake runs and Instance is non-null before any callback or
/// caller uses it.
/// </summary>
public class PluginResponse : MonoBehaviour {
    /// <summary>
    /// 广告奖励类型
    /// 
    /// </summary>
    public enum AdRewardType
    {
        /// <summary>
        /// Explicit values start at 1, so an unset curAdRewardType (default 0) matches no case in
        /// RewardForAd or RewardForAdFail, and nothing is granted or refused.
        /// </summary>
        Type_FreeRevive = 1,       //免费复活
        Type_FreeDiamond = 2,      //免费钻石
        Type_FreeBox = 3,          //免费宝箱
        Type_DoubleGold = 4,        //奖励金币翻倍
        Type_FreeTili=5             //免费领取体力
    }


    /// <summary>
    /// 购买后的操作
    /// 
    /// </summary>
    public enum PurchaseAction
    {
        /// <summary>
        /// An unset purchaseAction is 0, which matches no case and falls to the default branch of
        /// PurchaseSuc, so only the price report and the message box closing run.
        /// </summary>
        Action_Purchase = 1,           //正常购买
        Action_BuyPlayer = 2,           //购买英雄
        Action_LevelUp = 3,             //直接升级
        Action_LevelUpMax = 4,          //直接升级Max
        Action_BuyPorp= 5,              //购买道具
        Action_TreasureBox = 6,         //开启宝箱
        Action_Strengthen = 7,          //强化英雄
        Action_StarGame = 8,            //开始关卡
        Action_BuySkill = 9,            //购买技能
        Action_Revive = 10,             //复活
        Action_BuyGiftBag = 11,         //购买礼包
        Action_TreasureBoxAll=13,        //开启所有宝箱
        Action_BuyPlayerBag = 14,        //购买英雄礼包
        Action_BuyBagFast = 15,         //购买加速礼包
        Action_StrengthenAll = 16,      //一键强化
        Action_BuyLevelUpProp = 17,     //升级英雄所用道具
        Action_BuySignleProp = 18,      //单个道具面值
        Action_BuyLevelUpGold = 19,     //购买升级金币
        Action_MonthCardReward = 20,    //月卡奖励
        Action_BuyCounsellor=21,        //购买参谋
        Action_CounsellorLevelUp=22,    //参谋升级
        Action_RefreshTask=23,          //刷新每日任务
        Action_AutoBuyProp=24,          //自动购买道具
        Action_BuySuperTili=25          //购买无限体力
    }
    public enum ShareRewardType
    {
        /// <summary>
        /// As with the other enums, the default 0 of an unset curShareRewardType matches neither
        /// case in ShareSuc.
        /// </summary>
        Type_MainShare = 1,             //主界面广播分享
        Type_OtherShare = 2             //其它分享
    }

    /// <summary>
    /// Assigned in Awake to the most recently awakened component; it stays null until then.
    /// </summary>
    static PluginResponse _instance;
    public static PluginResponse Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// Pending purchase kind. PurchaseSuc and PurchaseFail read it when the platform answers, and
    /// nothing in this class resets it after use.
    /// </summary>
    PurchaseAction _purchaseAction;
    public PurchaseAction purchaseAction
    {
        get { return _purchaseAction; }
        set { _purchaseAction = value; }
    }
    /// <summary>
    /// Pending ad kind, read by RewardForAd and RewardForAdFail when the ad result arrives.
    /// </summary>
    AdRewardType _adRewardType;
    public AdRewardType curAdRewardType
    {
        get { return _adRewardType; }
        set { _adRewardType = value; }
    }
    /// <summary>
    /// Pending share kind, read by ShareSuc.
    /// </summary>
    ShareRewardType _shareRewardType;
    public ShareRewardType curShareRewardType
    {
        get { return _shareRewardType; }
        set { _shareRewardType = value; }
    }
    void Awake()
    {
        // Publishes this component for static access before anything else in Awake runs.
        _instance = this;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
            }
        }
    }

    //登录成功后回调
    public void LoginSuc(string msg)
    {
        Logger.Debug("LoginSuc " + msg);
        // The analytics login is recorded first, and then the login window shows its tips;
        // LoginWindow.Instance has to exist by this point.
        PluginRequest.Instance.DCLogin();
        LoginWindow.Instance.ShowTips();
    }

    #region 购买成功调用
    //购买成功后调用
    public void PurchaseSuc(string responseMsg)
    {
        // The message is split on '#' and only the first field is used, so "1001#xyz" gives price
        // id 1001. int.Parse throws on an empty or non-numeric first field, which ends the
        // callback before any reward.
        string[] Strs = responseMsg.Split('#');
        int price_id = int.Parse(Strs[0]);
        // An unknown id returns null and only an error is logged: no reward, no payment report and
        // no box closing.
        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(price_id);
        if (data != null)
        {
            // Each case passes the config row to the window that started the purchase, and only
            // while that window is still open. If the player closed it in the meantime, this
            // method grants nothing.
            switch (purchaseAction)
            {
                case PurchaseAction.Action_Purchase:
                    // The shop window takes precedence; PurchaseWindow is tried only when the shop
                    // is not open.
                    if(SingletonWindow<ShopWindow>.Instance != null && SingletonWindow<ShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<ShopWindow>.Instance.RewardForPurchase(data);
                    }
                    else if(SingletonWindow<PurchaseWindow>.Instance != null && SingletonWindow<PurchaseWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<PurchaseWindow>.Instance.RewardForPurchase(data);
                    }
                    break;
                case PurchaseAction.Action_BuyPlayer:
                    // Called statically, so it runs whether or not a hero window is open.
                    HeroSetWindow.PurchaseForCreate(data);
                    break;
                case PurchaseAction.Action_LevelUp:
                    break;
                case PurchaseAction.Action_LevelUpMax:
                    if (SingletonWindow<HeroCardWindow>.Instance != null && SingletonWindow<HeroCardWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<HeroCardWindow>.Instance.PurchaseForMaxLv(data);
                    }
                    break;
                case PurchaseAction.Action_BuyPorp:
                    if (SingletonWindow<KupaoShopWindow>.Instance != null && SingletonWindow<KupaoShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<KupaoShopWindow>.Instance.RewardForPurchase(data);
                    }
                    break;
                case PurchaseAction.Action_Strengthen:
                    if (SingletonWindow<StrengthenWindow>.Instance != null && SingletonWindow<StrengthenWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<StrengthenWindow>.Instance.RewardForPurchase(data);
                    }
                    break;
                case PurchaseAction.Action_StarGame:
                    break;
                case PurchaseAction.Action_BuySkill:
                    if (SingletonWindow<HUDWindow>.Instance != null && SingletonWindow<HUDWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<HUDWindow>.Instance.RewardForPurchase(data);
                    }
                    break;
                case PurchaseAction.Action_Revive:
                    if (SingletonWindow<HUDWindow>.Instance != null && SingletonWindow<HUDWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<HUDWindow>.Instance.ReviveForPurchase(data);
                    }
                    break;
                case PurchaseAction.Action_BuyGiftBag:
                    if (SingletonWindow<GiftBagWindow>.Instance != null && SingletonWindow<GiftBagWindow>.Instance.IsOpened)
                    {
                        // Grants the bag and then closes the window; both happen only if it was
                        // open.
                        SingletonWindow<GiftBagWindow>.Instance.BuyGiftBagSuc();
                        SingletonWindow<GiftBagWindow>.Instance.Close();
                    }
                    break;
                case PurchaseAction.Action_TreasureBoxAll:
                    break;
                case PurchaseAction.Action_BuyPlayerBag:
                    if (SingletonWindow<GiftBagWindow>.Instance != null && SingletonWindow<GiftBagWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<GiftBagWindow>.Instance.ReveiceForBuyPlayerBag(data);
                        SingletonWindow<GiftBagWindow>.Instance.Close();
                    }
                    break;
                case PurchaseAction.Action_BuyBagFast:
                    break;
                case PurchaseAction.Action_StrengthenAll:
                    // Applied statically whatever windows are open; the level result window, if
                    // open, then only refreshes its strengthen display.
                    StrengthenWindow.RewardForStrengthenAllSuc(data);
                    if (SingletonWindow<LevelResultWindow>.Instance != null && SingletonWindow<LevelResultWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<LevelResultWindow>.Instance.RefreshStrengthenMax();
                    }
                    break;
                case PurchaseAction.Action_BuyLevelUpProp:
                    if (SingletonWindow<HeroCardWindow>.Instance != null && SingletonWindow<HeroCardWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<HeroCardWindow>.Instance.PurchaseForLevelUpProp(data);
                    }
                    break;
                case PurchaseAction.Action_BuyLevelUpGold:
                    if (SingletonWindow<HeroCardWindow>.Instance != null && SingletonWindow<HeroCardWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<HeroCardWindow>.Instance.PurchaseForLevelUpGold(data);
                    }
                    break;
                case PurchaseAction.Action_MonthCardReward:
                    // Shows a confirmation with the item name put into the tip text. The
                    // box-closing check after the switch skips this action, so the box stays up.
                    ConfigTipsData tipsData = ConfigTipsDataMgr.Get(10063);
                    MessageBox.Open(tipsData.caption, String.Format(tipsData.content, data.name), MessageBox.Mode.Ok);
                    if (SingletonWindow<MonthCardWindow>.Instance != null && SingletonWindow<MonthCardWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<MonthCardWindow>.Instance.ReviveForPurchase(data); 
                    }
                    break;
                case PurchaseAction.Action_BuyCounsellor:
                    if (SingletonWindow<CounsellorWindow>.Instance != null && SingletonWindow<CounsellorWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<CounsellorWindow>.Instance.RewardForBuyCounsellor(data);
                    }
                    break;
                case PurchaseAction.Action_CounsellorLevelUp:
                    if (SingletonWindow<CounsellorWindow>.Instance != null && SingletonWindow<CounsellorWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<CounsellorWindow>.Instance.RewardForCounsellorLevelUp(data);
                    }
                    break;
                case PurchaseAction.Action_RefreshTask:
                    if (SingletonWindow<TaskWindow>.Instance != null && SingletonWindow<TaskWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<TaskWindow>.Instance.RewardForRefreshTask(data);
                    }
                    break;
                case PurchaseAction.Action_AutoBuyProp:
                    if (SingletonWindow<KupaoShopWindow>.Instance != null && SingletonWindow<KupaoShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<KupaoShopWindow>.Instance.RewardForAutoBuyProp(data);
                    }
                    break;
                case PurchaseAction.Action_BuySuperTili:
                    // These are separate ifs rather than else-if, so the map and the shop both
                    // receive the reward when both are open.
                    if (SingletonWindow<MapWindow>.Instance != null && SingletonWindow<MapWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<MapWindow>.Instance.RewardForBuySuperTili(data);
                    }
                    if (SingletonWindow<KupaoShopWindow>.Instance != null && SingletonWindow<KupaoShopWindow>.Instance.IsOpened)
                    {
                        SingletonWindow<KupaoShopWindow>.Instance.RewardForBuySuperTili(data);
                    }
                    break;
                default:
                    break;
            }
            // Only rows with price_type 1 are reported to analytics. The price is divided by 100
            // before sending, so a stored 600 is reported as 6.
            if (data.price_type == 1)
            {
                PluginRequest.Instance.paymentSuccess(Singleton<Clock>.Instance.seconds.ToString(), data.name.ToString(), data.price /100f);
            }
            // Closes any open message box once the reward is handled. The month card action is
            // excluded because its confirmation was opened just above and would otherwise
            // disappear at once.
            if (SingletonWindow<MessageBox>.Instance != null && SingletonWindow<MessageBox>.Instance.IsOpened && purchaseAction != PurchaseAction.Action_MonthCardReward)
            {
                SingletonWindow<MessageBox>.Instance.Close();
            }
        }
        else
        {
            Logger.Error("the purchaseId {0} is not pass!", price_id);
        }
    }

    //购买失败后调用
    public void PurchaseFail(string msg)
    {
        Logger.Debug("msg = " + msg);
        // The busy indicator is dismissed before the failure tip is shown.
        BusyWindow.Instance.Close();
        ConfigTipsData tipsData = ConfigTipsDataMgr.Get(10037);
        // The callback checks the stored action when the box is answered. Only a failed revive
        // bought from an open HUD is reported back; every other failure just shows the tip.
        MessageBox.Open(tipsData.caption, tipsData.content, MessageBox.Mode.OkCancelMiddle, delegate(Array args) {
            if(SingletonWindow<HUDWindow>.Instance != null && SingletonWindow<HUDWindow>.Instance.IsOpened && purchaseAction == PurchaseAction.Action_Revive)
            {
                SingletonWindow<HUDWindow>.Instance.PurchaseForReviveFail();
            }
            return;
        });
    }

    #endregion

    #region 方法
    //区分SDK请求的默认数据
    public void ClassifyDefaultInfo(string msg)
    {
        Logger.Debug("ClassifyDefaultInfo " + msg);
        // The raw message is passed on whole; its parsing happens in the gift-default config
        // manager.
        ConfigGiftDefaultDataMgr.ClassifySystemConfig(msg);
    }

    //区分SDK渠道
    public void ClassifyChannelId(string msg)
    {
        // The channel is stored globally first, and the analytics agent is then initialised with
        // the same channel string.
        GameDef.ChannelId = msg;
        DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_ANALYTICS_APP_ID", msg);
    }

#endregion


    bool hasOne=false;
    /// <summary>
    /// Shared between RestorePurchaseSuc and the chained RewardForPurchase calls, which read the
    /// next id from it; it is cleared at the start of each restore.
    /// </summary>
    List<int> purchaseIds = new List<int>();
    public void RestorePurchaseSuc(string responseMsg)
    {
        // The message holds product ids separated by '#'. Empty fields are skipped, and so are ids
        // that ConfigPurchaseDataMgr maps to 0. For example, "p1##p2" with p1 unknown leaves one
        // id, the one for p2.
        string[] Strs = responseMsg.Split('#');
        hasOne = false;
        purchaseIds.Clear();
        // Split always returns at least one element, so this holds for any non-null message.
        if (Strs.Length > 0)
        {
            for (int i = 0; i < Strs.Length; i++)
            {
                if (!Strs[i].Equals(string.Empty))
                {
                    int id = ConfigPurchaseDataMgr.GetIdByProductId(Strs[i]);
                    if (id != 0)
                    {
                        purchaseIds.Add(id);
                    }
                }
            }
            Logger.Debug("purchaseIds.count = " + purchaseIds.Count);
        }
        // The success box appears even when no id survived. The reward chain starts only from the
        // box callback, and only if at least one id was found, beginning at index 0.
        MessageBox.Open("提示","恢复购买成功",MessageBox.Mode.Ok,delegate(Array arr) { 
            if (purchaseIds.Count > 0)
            {
                RewardForPurchase(ConfigPurchaseDataMgr.Get(purchaseIds[0]),0,purchaseIds);
            }
        } );
    }
    /// <summary>
    /// Grants one restored item and arranges the next one. index is the item's position in Ids,
    /// while the follow-up item is read from purchaseIds, the list RestorePurchaseSuc filled. Every
    /// step, whichever branch it takes, also updates that item's daily purchase count.
    /// </summary>
    public void RewardForPurchase(ConfigPurchaseData data,int index,List<int> Ids)
    {
        // A local copy that the closures below capture and advance. For example, with index 0 and
        // three ids, the handler raises it to 1 and recurses.
        int curIndex = index;
        // Stored as the current row before any reward window or box is opened for it.
        ConfigPurchaseDataMgr.CurPurchaseData = data;
        // One specific id takes the month-card path; every other id opens the reward window.
        if (data.id != 40070410)
        {
            // Only items before the last register a close handler. With three ids, indexes 0 and 1
            // chain onward, and index 2 ends the chain because 2 < 2 fails.
            if (curIndex < Ids.Count - 1)
            {
                // Registered before Open, so closing this reward window starts the next restored
                // item.
                SingletonWindow<RewardWindow>.Instance.AddCloseHandle(delegate()
                {
                    curIndex++;
                    RewardForPurchase(ConfigPurchaseDataMgr.Get(purchaseIds[curIndex]), curIndex, purchaseIds);
                });
            }
            SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypeRestorePurchase, null, ConfigMultilingualDataMgr.Get(89).value, string.Empty);
            // These two ids also switch on the unlimited-stamina flag in global data.
            if (data.id == 40060403 || data.id == 40070407)
            {
                GameData.globalData.tili_infinite = 1;
            }

            // The main window's button group is refreshed so it reflects the restored state, if
            // that window is open.
            if (SingletonWindow<MainWindow>.Instance != null && SingletonWindow<MainWindow>.Instance.IsOpened)
            {
                SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
            }

        }
        else
        {
            // If the flag is not yet 1, the month card is granted with a confirmation box, and the
            // box callback continues the chain. The flag is set right after the box opens, so a
            // repeat of this id later in the same list takes the else branch.
            if (GameData.globalData.monthcard_flag != 1)
            {
                Logger.Debug("福利卡礼包恢复购买成功");
                ConfigTipsData tipsData = ConfigTipsDataMgr.Get(10063);
                MessageBox.Open(tipsData.caption, String.Format(tipsData.content, data.name), MessageBox.Mode.Ok, delegate(Array arr) {
                    if (curIndex < Ids.Count - 1)
                    {
                        curIndex++;
                        RewardForPurchase(ConfigPurchaseDataMgr.Get(purchaseIds[curIndex]), curIndex, purchaseIds);
                    }
                });
                GameData.globalData.monthcard_flag = 1;
                if (SingletonWindow<MonthCardWindow>.Instance != null && SingletonWindow<MonthCardWindow>.Instance.IsOpened)
                {
                    SingletonWindow<MonthCardWindow>.Instance.ReviveForPurchase(data);
                }
            }
            else
            {
                // The card is already owned, so no box is shown and the chain continues at once by
                // direct recursion.
                if (curIndex < Ids.Count - 1)
                {
                    curIndex++;
                    RewardForPurchase(ConfigPurchaseDataMgr.Get(purchaseIds[curIndex]), curIndex, purchaseIds);
                }
            }
        }
        // The daily counter is updated after the branch. In the immediate-recursion path, the
        // later items' counts are therefore written before this item's.
        PurchaseData purData = GameData.GetPurchaseDataById(data.id);
        if (purData != null)
        {
            // For a purchase on the same day as the stored timestamp, buy_num goes up, for example
            // from 2 to 3. On a different day, the record restarts at count 1 with the current
            // clock seconds.
            if (GameMgr.DiffDay(purData.buy_timestamp) == 0)
            {
                purData.buy_num += 1;
                GameData.SetPurchaseData(purData.purchase_id, purData.buy_num);
            }
            else
            {
                GameData.SetPurchaseData(purData.purchase_id, (int)Singleton<Clock>.Instance.seconds, 1);
            }
        }
        else
        {
            // No record yet, so one is created with count 1 and the current clock seconds.
            GameData.SetPurchaseData(data.id, (int)Singleton<Clock>.Instance.seconds, 1);
        }
    }
    /// <summary>
    /// 广告成功观看回调
    /// 
    /// </summary>
    public void RewardForAd()
    {
        // Dispatches on the ad kind set before the ad was shown, granting through game data or the
        // open window for that kind.
        switch (curAdRewardType)
        {
            case AdRewardType.Type_DoubleGold:

                // The Kupao result window takes precedence; the level result window is tried only
                // when it is not open.
                if (SingletonWindow<KupaoResultWindow>.Instance != null && SingletonWindow<KupaoResultWindow>.Instance.IsOpened)
                {
                    SingletonWindow<KupaoResultWindow>.Instance.RewardDoubleGold();
                }
                else if (SingletonWindow<LevelResultWindow>.Instance != null && SingletonWindow<LevelResultWindow>.Instance.IsOpened)
                {
                    SingletonWindow<LevelResultWindow>.Instance.RewardDoubleGold();
                }
                break;
            case AdRewardType.Type_FreeBox:
                if (SingletonWindow<PurchaseWindow>.Instance != null && SingletonWindow<PurchaseWindow>.Instance.IsOpened)
                {
                    SingletonWindow<PurchaseWindow>.Instance.RewardForFreeBox();
                }
                break;
            case AdRewardType.Type_FreeDiamond:
                // The free-diamond ad state in global data is refreshed first, and then the main
                // buttons and the ad window are updated.
                GameData.globalData.RefleshAdForDiamondFree();
                if (SingletonWindow<MainWindow>.Instance != null && SingletonWindow<MainWindow>.Instance.IsOpened)
                {
                    SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
                }
                if (SingletonWindow<AdWindow>.Instance != null && SingletonWindow<AdWindow>.Instance.IsOpened)
                {
                    SingletonWindow<AdWindow>.Instance.RewardForFreeDiamond();
                }
                break;
            case AdRewardType.Type_FreeRevive:
                if (SingletonWindow<HUDWindow>.Instance != null && SingletonWindow<HUDWindow>.Instance.IsOpened)
                {
                    SingletonWindow<HUDWindow>.Instance.reviveDlg.RewardForFreeRevive();
                }
                break;
            case AdRewardType.Type_FreeTili:
                // The free-stamina reward is applied to global data before the open message box is
                // notified.
                GameData.globalData.RefleshAdFreeTiliReward();
                if (SingletonWindow<MessageBox>.Instance != null && SingletonWindow<MessageBox>.Instance.IsOpened)
                {
                    SingletonWindow<MessageBox>.Instance.RewardForFreeTili();
                }
                break;
        }
    }
    public void RewardForAdFail()
    {
        // No game data is changed on failure; only the open windows are told. Type_FreeTili has no
        // case here, so a failed stamina ad does nothing.
        switch (curAdRewardType)
        {
            case AdRewardType.Type_DoubleGold:

                if (SingletonWindow<KupaoResultWindow>.Instance != null && SingletonWindow<KupaoResultWindow>.Instance.IsOpened)
                {
                    SingletonWindow<KupaoResultWindow>.Instance.RewardDoubleGoldFail();
                }
                else if (SingletonWindow<LevelResultWindow>.Instance != null && SingletonWindow<LevelResultWindow>.Instance.IsOpened)
                {
                    SingletonWindow<LevelResultWindow>.Instance.RewardDoubleGoldFail();
                }
                break;
            case AdRewardType.Type_FreeBox:
                if (SingletonWindow<PurchaseWindow>.Instance != null && SingletonWindow<PurchaseWindow>.Instance.IsOpened)
                {
                    SingletonWindow<PurchaseWindow>.Instance.RewardForFreeBoxFail();
                }
                break;
            case AdRewardType.Type_FreeDiamond:
                if (SingletonWindow<MainWindow>.Instance != null && SingletonWindow<MainWindow>.Instance.IsOpened)
                {
                    // The main buttons are refreshed even on failure, matching the success path
                    // for this ad kind.
                    SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
                }
                if (SingletonWindow<AdWindow>.Instance != null && SingletonWindow<AdWindow>.Instance.IsOpened)
                {
                    SingletonWindow<AdWindow>.Instance.RewardForFreeDiamondFail();
                }
                break;
            case AdRewardType.Type_FreeRevive:
                if (SingletonWindow<HUDWindow>.Instance != null && SingletonWindow<HUDWindow>.Instance.IsOpened)
                {
                    SingletonWindow<HUDWindow>.Instance.reviveDlg.RewardForFreeReviveFail();
                }
                break;
        }
    }


    /// <summary>
    /// 分享成功回调
    /// 
    /// </summary>
    public void ShareSuc()
    {
        // The main share notifies only ShareWindow. Any other share notifies every one of the
        // three windows that is open, because they are separate ifs.
        switch (curShareRewardType)
        {
            case ShareRewardType.Type_MainShare:
                if (SingletonWindow<ShareWindow>.Instance != null && SingletonWindow<ShareWindow>.Instance.IsOpened)
                {
                    SingletonWindow<ShareWindow>.Instance.RewardForShareSuc();
                }
                break;
            case ShareRewardType.Type_OtherShare:
                if (SingletonWindow<CounsellorWindow>.Instance != null && SingletonWindow<CounsellorWindow>.Instance.IsOpened)
                {
                    SingletonWindow<CounsellorWindow>.Instance.RewardForShareSuc();
                }
                if (SingletonWindow<BornWindow>.Instance != null && SingletonWindow<BornWindow>.Instance.IsOpened)
                {
                    SingletonWindow<BornWindow>.Instance.RewardForShareSuc();
                }
                if (SingletonWindow<KupaoResultWindow>.Instance != null && SingletonWindow<KupaoResultWindow>.Instance.IsOpened)
                {
                    SingletonWindow<KupaoResultWindow>.Instance.RewardForShareSuc();
                }
                break;
        }
    }


    /// <summary>
    /// 收到广告消息成功回调
    /// 
    /// </summary>
    /// <param name="msg"></param>
    public void SendAdRewardSuc(string msg)
    {
        // The message text is ignored; the stored curAdRewardType alone decides the reward.
        RewardForAd();
    }
    public void SendAdRewardFail(string msg)
    {
        // The message text is ignored here too; failure handling depends only on curAdRewardType.
        RewardForAdFail();
    }
}
