/*
 * Implements a debug command console: OnClickSendGM splits the input on commas, switches on the
 * first token and edits GameData directly, sends a server request, or both. Number arguments go
 * through int.Parse inside one try block, so a bad number or any thrown exception logs an error
 * and clears the input, as the default case does for unknown commands; a command that succeeds
 * leaves its text in the box. Several commands refresh the main window's button groups so their
 * badges reflect the changed data. Init, called by the constructor, hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainWindow_GM : DialogBase
{
    private UIInput InputGM;
    private GameObject BtnSendGM;
    public MainWindow_GM(GameObject go) : base(go)
    {
        InputGM = Find<UIInput>("InputGM");
        BtnSendGM = Find("BtnSendGM");
        Register(BtnSendGM).onClick = OnClickSendGM;
        Init();
    }

    public void Init()
    {
        panel.SetActive(false);
    }

    private static Dictionary<string, int> wj;

    private void OnClickSendGM(GameObject go)
    {
        Logger.Debug("OnClickSendGM");
        // Empty input returns silently, without logging or clearing.
        if (InputGM.value.Equals(string.Empty))
            return;

        string[] strs = InputGM.value.Split(',');
        if (strs.Length < 1)
            return;
        try
        {
            // Matching is exact and case-sensitive with no trimming of the first token:
            // "-gold,100" gives ["-gold", "100"] and adds 100, but "-Gold,100" falls to the
            // default case.
            switch (strs[0])
            {
                // The plain names add to the current value; the eq- forms assign it outright.
                case "-gold":
                    if (strs.Length >= 2)
                        GameData.gold += int.Parse(strs[1]);
                    break;
                case "-eqgold":
                    if (strs.Length >= 2)
                        GameData.gold = int.Parse(strs[1]);
                    break;
                case "-diamond":
                    if (strs.Length >= 2)
                        GameData.diamond += int.Parse(strs[1]);
                    break;
                case "-eqdiamond":
                    if (strs.Length >= 2)
                        GameData.diamond = int.Parse(strs[1]);
                    break;
                case "-additem":
                    if (strs.Length > 1)
                    {
                        List<ItemData> items = new List<ItemData>();
                        // Arguments are read as id,count pairs: "-additem,101,5,102,3" has length
                        // 5, giving (5-1)/2 = 2 items, and an unpaired trailing id is dropped by
                        // the integer division.
                        for (int i = 0; i < (strs.Length - 1) / 2; i++)
                        {
                            items.Add(new ItemData(int.Parse(strs[i * 2 + 1]), int.Parse(strs[i * 2 + 2])));
                        }
                        GameData.AddItem(items);
                    }
                    break;
                case "-setitem":
                    if (strs.Length >= 3)
                    {
                        GameData.SetItemNum(int.Parse(strs[1]), int.Parse(strs[2]));
                    }
                    break;
                case "-addplayer":
                    if (strs.Length >= 2)
                        GameData.AddPlayer(int.Parse(strs[1]));
                    break;
                case "-removeplayer":
                    // GetPlayerLevel returning 0 is treated as not owned, so removing or leveling
                    // an absent player does nothing.
                    if (strs.Length >= 2 && GameData.GetPlayerLevel(int.Parse(strs[1])) != 0)
                        GameData.RemovePlayer(int.Parse(strs[1]));
                    break;
                case "-setplayerlevel":
                    if (strs.Length >= 3 && GameData.GetPlayerLevel(int.Parse(strs[1])) != 0)
                        GameData.SetPlayerLevel(int.Parse(strs[1]), int.Parse(strs[2]));
                    break;
                case "-setdungeonstar":
                    if (strs.Length >= 5)
                    {
                        // All four integers are passed on to SetDungeonStar in the order typed.
                        GameData.SetDungeonStar(int.Parse(strs[1]), int.Parse(strs[2]), int.Parse(strs[3]), int.Parse(strs[4]));
                    }
                    break;
                case "-cleardungeonstar":
                    if (strs.Length >= 1)
                    {
                        // Sets dungeonData.cur to 0, then lets CheckDungeon re-evaluate the
                        // dungeon data.
                        GameData.dungeonData.cur = 0;
                        GameData.CheckDungeon();
                    }
                    break;
                case "-tili":
                    if (strs.Length >= 2)
                        GameData.globalData.tili = int.Parse(strs[1]);
                    break;
                case "-task":
                    if (strs.Length >= 3)
                    {
                        int taskType = int.Parse(strs[1]);
                        int taskNum = int.Parse(strs[2]);
                        GameData.SetTaskNum(taskType, taskNum);
                    }
                    break;
                case "-resettask":
                    GameData.ClearAllTasks();
                    break;
                case "-login_reward_reset":
                    // Moves the login-reward stamp back by 86400, a day in seconds, so the
                    // day-difference test behind the top-left sign badge can turn positive.
                    GameData.signData.Login_Reward_TimeStamp -= 86400;

                    // The top-left group is refreshed only when the main window exists and is
                    // open; the month-card commands below refresh the top-right group without that
                    // check.
                    if (SingletonWindow<MainWindow>.Instance != null && SingletonWindow<MainWindow>.Instance.IsOpened)
                        SingletonWindow<MainWindow>.Instance.btns_tl.Reflesh();
                    break;
                case "-login_reward_day":
                    if (strs.Length >= 2)
                    {
                        // An argument of 2 or more resets the reward day to 0 and sets
                        // Login_Interrupt to 1; smaller values are subtracted, so "1" lowers
                        // Login_Reward_Day by one and "-1" raises it.
                        if (int.Parse(strs[1]) >= 2)
                        {
                            GameData.signData.Login_Reward_Day = 0;
                            GameData.signData.Login_Interrupt = 1;
                        }
                        else
                            GameData.signData.Login_Reward_Day -= int.Parse(strs[1]);
                    }
                    break;
                case "-month_card_reset":
                    // With the flag cleared the shop badge stays hidden, since it needs
                    // monthcard_flag 1, even though the stamp is also moved back.
                    GameData.globalData.monthcard_flag = 0;
                    GameData.globalData.monthcard_reward_timestamp -= 86400;
                    SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
                    break;
                case "-month_card_reward_reset":
                    GameData.globalData.monthcard_reward_timestamp -= 86400;
                    SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
                    break;

                case "-guideid":
                    if (strs.Length >= 2)
                        GameData.guideData.guide_id = int.Parse(strs[1]);
                    break;

                case "-resetgift":
                    if (strs.Length >= 2)
                        GameData.SetGiftBagDataBuyNum(string.Format("{0}_{1}", strs[0], SystemInfo.deviceUniqueIdentifier), int.Parse(strs[1]));
                    break;

                case "-setrolescore":
                    if (strs.Length >= 1)
                    {
                        // The score is always sent; the local high score is raised only when it is
                        // not above the argument, so stored 500 with 800 becomes 800 while 300
                        // leaves 500.
                        SendAgent.SendScoreReq(int.Parse(strs[1]));
                        if (GameData.resultData.LastKuapoHighScore <= int.Parse(strs[1]))
                            GameData.resultData.LastKuapoHighScore = int.Parse(strs[1]);
                    }
                    break;
                case "-exppool":
                    if (strs.Length >= 2)
                        GameData.kingData.king_exp_pool += int.Parse(strs[1]);
                    break;
                case "-clearallstrengthen":
                    GameData.ClearAllStrengthenDatas();
                    break;
                case "-clearallcounsellor":
                    GameData.ClearAllCounsellor();
                    break;
                case "-resetad":
                    GameData.globalData.ResetAd();
                    // The top-right group is refreshed afterwards so its ad-driven badges and
                    // buttons are recomputed.
                    SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
                    break;
                case "-cleargiftbag":
                    GameData.ClearAllGiftBagDatas();
                    SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
                    break;
                case "-passalldungeon":
                    GameData.PassAllDungeon();
                    break;
                case "-clearallplot":
                    GameData.ClearPlot();
                    break;
                case "-giftbag_reset":
                    if (strs.Length >= 1)
                    {
                        // The argument is a gift-bag UI id, and an id with no config does nothing;
                        // any hero among the linked purchase's gift items that the player owns is
                        // removed first.
                        int GiftUiId = int.Parse(strs[1]);
                        var giftBagUI = ConfigGiftBagUIDataMgr.Get(GiftUiId);
                        if (giftBagUI != null)
                        {
                            var purchaseData = ConfigPurchaseDataMgr.Get(giftBagUI.purchase_id);
                            for (int i = 0; i < purchaseData.GetGiftItems().Count; i++)
                            {
                                int id = purchaseData.GetGiftItems()[i].base_id;
                                if (ConfigPlayerDataMgr.IsHero(id) && GameData.GetPlayerLevel(id) != 0)
                                {
                                    GameData.RemovePlayer(id);
                                }
                            }
                            // Quota 1 sets the stored buy count to 0; quota 2 keeps the count but
                            // moves the buy stamp back by 86400; other quotas leave the purchase
                            // record alone.
                            if (purchaseData.quota == 1)
                            {
                                var playerPurchaseData = GameData.GetPurchaseDataById(giftBagUI.purchase_id);
                                if (playerPurchaseData != null)
                                    GameData.SetPurchaseData(playerPurchaseData.purchase_id, 0);
                            }
                            else if (purchaseData.quota == 2)
                            {
                                var playerPurchaseData = GameData.GetPurchaseDataById(giftBagUI.purchase_id);
                                if (playerPurchaseData != null)
                                    GameData.SetPurchaseData(playerPurchaseData.purchase_id, playerPurchaseData.buy_num, playerPurchaseData.buy_timestamp - 86400);
                            }
                        }
                    }
                    break;
                case "-tiliinfinite":
                    if (strs.Length >= 1)
                    {
                        // The flag is written and the stamina display refreshed before the
                        // platform check, so on platforms other than 6 and 7 only those two steps
                        // happen.
                        GameData.globalData.tili_infinite = int.Parse(strs[1]);
                        SingletonWindow<MainFrameTopWindow>.Instance.RefleshTili();
                        ConfigPurchaseData purchaseData = null;
                        if (GameDef.PlatformId == 7)
                        {
                            purchaseData = ConfigPurchaseDataMgr.Get(40070407);
                        }
                        else if (GameDef.PlatformId == 6)
                        {
                            purchaseData = ConfigPurchaseDataMgr.Get(40060403);
                        }
                        if (purchaseData == null)
                            break;

                        // Same quota handling as -giftbag_reset, applied to the platform's
                        // purchase id.
                        if (purchaseData.quota == 1)
                        {
                            var playerPurchaseData = GameData.GetPurchaseDataById(purchaseData.id);
                            if (playerPurchaseData != null)
                                GameData.SetPurchaseData(playerPurchaseData.purchase_id, 0);
                        }
                        else if (purchaseData.quota == 2)
                        {
                            var playerPurchaseData = GameData.GetPurchaseDataById(purchaseData.id);
                            if (playerPurchaseData != null)
                                GameData.SetPurchaseData(playerPurchaseData.purchase_id, playerPurchaseData.buy_num, playerPurchaseData.buy_timestamp - 86400);
                        }
                    }
                    break;
                case "-addrandomchest":
                    // A chest is added only when CanAddChest allows it; otherwise the command
                    // silently does nothing.
                    if (GameData.CanAddChest())
                    {
                        GameData.AddRandomChest();
                    }
                    break;
                case "-chestgetnumtodayreset":
                    // Resets the count of chests taken today to 0.
                    GameData.globalData.chestGetNumToday = 0;
                    break;
                default:
                    Logger.Error("GM命令错误");
                    InputGM.value = string.Empty;
                    break;
            }
        }
        catch
        {
            // Catches failures from any case, including int.Parse on a bad number and reads past
            // the end of strs, and handles them like an unknown command.
            Logger.Error("GM命令错误");
            InputGM.value = string.Empty;
        }
    }
    public void Reflesh()
    {

    }
}
