/*
 * Keeps all player state in static fields and nested classes, every one of them rebuilt by Init,
 * which must run before most other members because the containers start null. Item counts live in
 * one id-keyed dictionary whose only writer is SetItemNum, which raises GameAction's item and
 * stamina events. Daily limits store a count with the time of its last use and read it back
 * through TodayNum and GameMgr.DiffDay, so a count drops to 0 once the day changes. Missing keys
 * in every lookup read as 0 or null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The player's data, in memory. Items: 1 diamond, 2 gold, 3 stamina. GameMgr calls Init at every
/// boot, which starts a new player.
/// </summary>
public static class GameData
{
    private const int StartGold = 2000;
    private const int StartDiamond = 100;
    private const int FirstHeroId = 10001;
    /// <summary>
    /// Each ad kind, and the double-gold ad of each mode separately, may be used three times a day.
    /// </summary>
    private const int AdsPerDay = 3;
    private const int SharesPerDay = 1;
    private const int ChestsPerDay = 5;
    /// <summary>
    /// MaxChests caps the chests held at once; ChestsPerDay caps the chests gained in a day.
    /// </summary>
    private const int MaxChests = 4;
    /// <summary>
    /// A chest id whose thousands digit is 1 uses the silver open time in CanGetChestReward; any
    /// other id uses the gold one.
    /// </summary>
    private const int SilverChestId = 1001;
    private const int GoldChestId = 2001;

    /// <summary>
    /// Members are numbered from 1, and these numbers form the task counter keys and match
    /// SetTaskNum's int type, so reordering them changes every stored key.
    /// </summary>
    public enum TaskType
    {
        Jump = 1,
        Roll,
        SpendDiamond,
        SpendGold,
        SpendTili,
        Combo,
        FinishInfiniteTimes,
        PickUpItem,
        InfiniteScore,
        TaskScore,
        SingleChangeBody,
        TotalChangeXHero,
        TotalChangeXHeroKillMonster,
        TotalKillMonster,
        TotalCoins,
        TotalSkillTimes,
    }

    public class GlobalData
    {
        public string name;
        public int heroId1;
        public int heroId2;
        public int heroId3;
        // The hero the menu's carousel had in front when the menu was left; 0 before that.
        public int curPlayerId;
        /// <summary>
        /// Set by SetItemNum when stamina falls from the cap to below it.
        /// </summary>
        public int lastAddTiliTime;
        public int bless_infinite;
        /// <summary>
        /// 0 means the first chest's unlock has not started; RemoveChest puts it back to 0.
        /// </summary>
        public int chestOpenTimeStamp;
        /// <summary>
        /// Valid only for the day of chestGetTimeStamp, so it is read through TodayNum.
        /// </summary>
        public int chestGetNumToday;
        public int chestGetTimeStamp;
        public int lastRank;
        public int monthcard_flag;
        public int monthcard_reward_timestamp;
        public int IntoMainPanelTimes;
        // The day of the task counters and the tasks whose reward was taken that day.
        public int taskTimestamp;
        public List<int> taskRewarded = new List<int>();

        /// <summary>
        /// Kept behind the tili_infinite property so each assignment raises the stamina event.
        /// </summary>
        private int m_tili_infinite;
        /// <summary>
        /// Set when the task mode's double-gold ad is used; RefleshAdForDungeonResult and ResetAd
        /// clear it so the next result may offer the ad again.
        /// </summary>
        private bool dungeonGoldDoubled;
        // Daily counters by name: { uses, time of the last use }.
        private Dictionary<string, int[]> daily = new Dictionary<string, int[]>();

        /// <summary>
        /// Stamina is item 3, so reads and writes go through the items dictionary and SetItemNum's
        /// events.
        /// </summary>
        public int tili
        {
            get { return GetItemNum(3); }
            set { SetItemNum(3, value); }
        }

        public int tili_infinite
        {
            get { return m_tili_infinite; }
            set
            {
                // The event carries the current stamina along with the new value.
                m_tili_infinite = value;
                GameAction.CallTiliChangeAction(tili, value);
            }
        }

        public int GetHeroNum()
        {
            // Counts filled slots, where 0 marks an empty one.
            return (heroId1 != 0 ? 1 : 0) + (heroId2 != 0 ? 1 : 0) + (heroId3 != 0 ? 1 : 0);
        }

        /// <summary>
        /// Each check reads today's count for its key: an ad_box entry of {3, today} refuses, while
        /// {3, yesterday} reads 0 and allows.
        /// </summary>
        public bool CanAdForBoxFree() { return Today("ad_box") < AdsPerDay; }
        public bool CanAdForDiamondFree() { return Today("ad_diamond") < AdsPerDay; }
        public bool CanAdFreeTiliReward() { return Today("ad_tili") < AdsPerDay; }
        public bool CanShareReward() { return Today("share") < SharesPerDay; }
        public bool CanOtherShareReward() { return Today("share_other") < SharesPerDay; }

        /// <summary>
        /// Within the daily cap, and once per dungeon result in task mode.
        /// </summary>
        public bool CanAdForDoubleGold(IKupaoMode.Types type)
        {
            // The key holds the mode's enum name, as in ad_gold_Task, so each mode keeps its own
            // count.
            return Today("ad_gold_" + type) < AdsPerDay && !(type == IKupaoMode.Types.Task && dungeonGoldDoubled);
        }

        public void RefleshAdForBoxFree() { Count("ad_box"); }
        public void RefleshAdForDiamondFree() { Count("ad_diamond"); }
        public void RefleshAdFreeTiliReward() { Count("ad_tili"); }
        public void RefleshShareReward() { Count("share"); }
        public void RefleshOtherShareReward() { Count("share_other"); }

        public void RefleshAdForDoubleGold(IKupaoMode.Types type)
        {
            Count("ad_gold_" + type);
            if (type == IKupaoMode.Types.Task)
                dungeonGoldDoubled = true;
        }

        public void RefleshAdForDungeonResult()
        {
            dungeonGoldDoubled = false;
        }

        public void ResetAd()
        {
            // Keys are copied first because removing from a dictionary while enumerating it
            // throws; only ad_ keys go, so both share counts survive.
            foreach (string key in new List<string>(daily.Keys))
            {
                if (key.StartsWith("ad_"))
                    daily.Remove(key);
            }
            dungeonGoldDoubled = false;
        }

        private int Today(string key)
        {
            int[] d;
            // A key never used reads 0.
            return daily.TryGetValue(key, out d) ? TodayNum(d[0], d[1]) : 0;
        }

        private void Count(string key)
        {
            // Building on Today means the first use on a new day stores 1, not yesterday's count
            // plus one; the stored time moves to now on every use.
            daily[key] = new int[] { Today(key) + 1, Now() };
        }
    }

    public class DungeonData
    {
        // The furthest dungeon with stars; CheckDungeon drops the stars of those past it.
        public int cur;
        public int Cur_StarReward_Lv;
    }

    public class GuideData
    {
        public int guide_id;
    }

    public class KingData
    {
        public int king_exp_pool;
        public int king_skill1_lv;
        public int king_skill2_lv;

        /// <summary>
        /// True when the experience pool pays the next level of either king skill.
        /// </summary>
        public bool CanLevelup()
        {
            // Skill type 1 is tested with king_skill1_lv and type 2 with king_skill2_lv.
            return CanLevelup(1, king_skill1_lv) || CanLevelup(2, king_skill2_lv);
        }

        private bool CanLevelup(int type, int lv)
        {
            // A null next level means the skill is at its top, which never allows a level up.
            ConfigKingSkillData next = ConfigKingSkillDataMgr.Get(type, lv + 1);
            return next != null && king_exp_pool >= next.exp;
        }
    }

    public class ResultData
    {
        public int CurInfiniteRewardLv;
        public int LastKuapoHighScore;
        public int KuapoHighScoreTimestamp;
        public int RankRewardTimestamp;
    }

    public class SignData
    {
        public int Login_Reward_Day;
        public int Login_Reward_TimeStamp;
        public int Login_Interrupt;
    }

    public static GlobalData globalData;
    public static DungeonData dungeonData;
    public static GuideData guideData;
    public static KingData kingData;
    public static ResultData resultData;
    public static SignData signData;

    private static Dictionary<int, int> items;
    private static Dictionary<int, int> playerLevels;
    private static Dictionary<int, DungeonSubData> dungeons;
    private static List<ChestData> chests;
    private static Dictionary<int, PurchaseData> purchases;
    private static Dictionary<string, int> giftBagBuyNums;
    private static Dictionary<int, int> strengthenLvs;
    private static Dictionary<int, int> counsellorLvs;
    // Task counters by "type_id"; id is the item or hero counted, else 0.
    private static Dictionary<string, int> tasks;

    public static void Init()
    {
        // Every container is replaced, so a second call drops all progress.
        globalData = new GlobalData();
        dungeonData = new DungeonData();
        guideData = new GuideData();
        kingData = new KingData();
        resultData = new ResultData();
        signData = new SignData();
        items = new Dictionary<int, int>();
        playerLevels = new Dictionary<int, int>();
        dungeons = new Dictionary<int, DungeonSubData>();
        chests = new List<ChestData>();
        purchases = new Dictionary<int, PurchaseData>();
        giftBagBuyNums = new Dictionary<string, int>();
        strengthenLvs = new Dictionary<int, int>();
        counsellorLvs = new Dictionary<int, int>();
        tasks = new Dictionary<string, int>();

        globalData.name = "玩家";
        // Task counters start dated to now.
        globalData.taskTimestamp = Now();
        guideData.guide_id = 1;
        // These writes go straight to the dictionary, so no item or stamina event fires during
        // Init.
        items[1] = StartDiamond;
        items[2] = StartGold;
        items[3] = ConfigConstantDataMgr.GetInt("tili_max");
        // Runs after globalData exists, since AddPlayer fills heroId1.
        AddPlayer(FirstHeroId);
    }

    private static int Now()
    {
        // Seconds from the Clock singleton, truncated to int.
        return (int)Singleton<Clock>.Instance.seconds;
    }

    /// <summary>
    /// A daily count: num if its last use was today, else 0.
    /// </summary>
    private static int TodayNum(int num, int timestamp)
    {
        return GameMgr.DiffDay(timestamp) == 0 ? num : 0;
    }

    #region items
    public static int diamond
    {
        get { return GetItemNum(1); }
        set { SetItemNum(1, value); }
    }

    public static int gold
    {
        get { return GetItemNum(2); }
        set { SetItemNum(2, value); }
    }

    public static int GetItemNum(int id)
    {
        int num;
        // A missing id reads 0, the default TryGetValue leaves.
        items.TryGetValue(id, out num);
        return num;
    }

    /// <summary>
    /// Stamina that leaves the cap starts its regeneration period from now; the stamina event
    /// carries the count after the item handlers ran (they may grant regeneration).
    /// </summary>
    public static void SetItemNum(int id, int num)
    {
        // The old count is read before the write. With tili_max 30, going from 30 to 29 stamps
        // lastAddTiliTime; 29 to 28 does not, nor does 30 to 31.
        int max = ConfigConstantDataMgr.GetInt("tili_max");
        if (id == 3 && GetItemNum(3) >= max && num < max)
            globalData.lastAddTiliTime = MainFrameTopWindow.GetNowSeconds();
        // num is stored as given; nothing here bounds it by 0 or the cap.
        items[id] = num;
        GameAction.CallItemChangeAction(id, num);
        if (id == 3)
            GameAction.CallTiliChangeAction(items[3], globalData.tili_infinite);
    }

    public static void AddItem(int id, int num)
    {
        // A negative num spends: 2000 gold and AddItem(2, -500) leave 1500.
        SetItemNum(id, GetItemNum(id) + num);
    }

    public static void AddItem(List<ItemData> list)
    {
        // Each entry goes through SetItemNum, so repeated ids add up and raise one event each.
        foreach (ItemData data in list)
            AddItem(data.id, data.num);
    }
    #endregion

    #region players
    public static int GetPlayerLevel(int id)
    {
        int lv;
        playerLevels.TryGetValue(id, out lv);
        return lv;
    }

    public static void SetPlayerLevel(int id, int lv)
    {
        playerLevels[id] = lv;
    }

    /// <summary>
    /// A new hero starts at level 1 in the first free slot, if any.
    /// </summary>
    public static void AddPlayer(int id)
    {
        // Level 0 means not owned, so an owned hero is left alone and never takes a second slot.
        if (GetPlayerLevel(id) != 0)
            return;
        playerLevels[id] = 1;
        // With all three slots full, the hero is still owned at level 1 but placed in no slot.
        if (globalData.heroId1 == 0)
            globalData.heroId1 = id;
        else if (globalData.heroId2 == 0)
            globalData.heroId2 = id;
        else if (globalData.heroId3 == 0)
            globalData.heroId3 = id;
    }

    /// <summary>
    /// The remaining heroes close up, so slot 1 holds a hero while any is placed.
    /// </summary>
    public static void RemovePlayer(int id)
    {
        playerLevels.Remove(id);
        // Slots {10001, 10003, 10005} with 10003 removed become {10001, 10005, 0}; zeros are
        // dropped, then three zeros are appended so indexes 0 to 2 always exist.
        List<int> slots = new List<int> { globalData.heroId1, globalData.heroId2, globalData.heroId3 };
        slots.RemoveAll(h => h == id || h == 0);
        slots.AddRange(new int[3]);
        globalData.heroId1 = slots[0];
        globalData.heroId2 = slots[1];
        globalData.heroId3 = slots[2];
    }

    public static void SucceedCreatePlayer(int id)
    {
        AddPlayer(id);
        SingletonWindow<BornWindow>.Instance.Open(id);
    }

    /// <summary>
    /// True when the fragments held make a hero not yet owned.
    /// </summary>
    public static bool CanShowHeroTanHao()
    {
        // Only ids 10001 to 10007 are checked; cost[0] is the item needed and cost[1] its amount.
        for (int id = 10001; id <= 10007; id++)
        {
            ConfigPlayerData data = ConfigPlayerDataMgr.Get(id);
            if (data != null && GetPlayerLevel(id) == 0 && (ConfigPlayerData.GetWay)data.get_way == ConfigPlayerData.GetWay.FragmentOrBuy
                && GetItemNum(data.cost[0]) >= data.cost[1])
                return true;
        }
        return false;
    }

    /// <summary>
    /// 0 for a counsellor not bought.
    /// </summary>
    public static int GetCounsellorLv(int id)
    {
        int lv;
        counsellorLvs.TryGetValue(id, out lv);
        return lv;
    }

    public static void SetCounsellorLv(int id, int lv)
    {
        counsellorLvs[id] = lv;
    }

    /// <summary>
    /// True when the items held pay a counsellor's next level (level 1: its purchase).
    /// </summary>
    public static bool CanCounsellorCreateOrLevelup()
    {
        foreach (ConfigCounsellorData data in ConfigCounsellorDataMgr.GetAll())
        {
            // Only the row one above the current level matches, so a counsellor at level 2 is
            // tested against its level-3 cost.
            if (data.lv == GetCounsellorLv(data.id) + 1 && GetItemNum(data.cost[0]) >= data.cost[1])
                return true;
        }
        return false;
    }

    public static void ClearAllCounsellor()
    {
        counsellorLvs.Clear();
    }

    // No plot is ever shown (PlotWindow), so there is none to clear.
    public static void ClearPlot() { }
    #endregion

    #region dungeons
    public static DungeonSubData GetDungeonData(int id)
    {
        DungeonSubData data;
        dungeons.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// Each star is kept once earned: a worse run never lowers it.
    /// </summary>
    public static void SetDungeonStar(int id, int st1, int st2, int st3)
    {
        DungeonSubData data = GetDungeonData(id);
        if (data == null)
        {
            data = new DungeonSubData();
            dungeons[id] = data;
        }
        // A stored 1,0,1 and a run of 0,1,0 leave 1,1,1.
        data.dung_st1 = Math.Max(data.dung_st1, st1);
        data.dung_st2 = Math.Max(data.dung_st2, st2);
        data.dung_st3 = Math.Max(data.dung_st3, st3);
        // cur only rises, and only for a dungeon with at least one star.
        if (data.Stars > 0 && id > dungeonData.cur)
            dungeonData.cur = id;
    }

    public static int GetDungeonTotalStar(int id)
    {
        DungeonSubData data = GetDungeonData(id);
        return data == null ? 0 : data.Stars;
    }

    public static int GetAllDungeonStar()
    {
        int stars = 0;
        foreach (DungeonSubData data in dungeons.Values)
            stars += data.Stars;
        return stars;
    }

    /// <summary>
    /// The lowest dungeon id with stars (0 when none has) and the furthest open dungeon: the one
    /// after the highest with stars, else the first.
    /// </summary>
    public static void GetDungeonMinMax(ref int min, ref int max)
    {
        // Both outputs are reset first, so whatever the caller passes in is ignored.
        min = 0;
        max = 0;
        foreach (KeyValuePair<int, DungeonSubData> pair in dungeons)
        {
            if (pair.Value.Stars == 0)
                continue;
            if (min == 0 || pair.Key < min)
                min = pair.Key;
            if (pair.Key > max)
                max = pair.Key;
        }
        // Stars on dungeons 3 and 5 give min 3 and max the id GetNextDungeonId returns for 5; with
        // no stars, min is 0 and max the first configured dungeon.
        max = max == 0 ? ConfigDungeonDataMgr.GetAll()[0].id : ConfigDungeonDataMgr.GetNextDungeonId(max);
    }

    public static void CheckDungeon()
    {
        // Keys are copied because entries are removed during the loop.
        foreach (int id in new List<int>(dungeons.Keys))
        {
            if (id > dungeonData.cur)
                dungeons.Remove(id);
        }
    }

    public static void PassAllDungeon()
    {
        // SetDungeonStar also raises cur, so it ends at the highest configured id.
        foreach (ConfigDungeonData data in ConfigDungeonDataMgr.GetAll())
            SetDungeonStar(data.id, 1, 1, 1);
    }
    #endregion

    #region chests
    public static List<ChestData> GetAllChest()
    {
        return chests;
    }

    public static bool IsChestFull()
    {
        return chests.Count >= MaxChests;
    }

    public static bool CanAddChest()
    {
        // Needs fewer than 4 chests held and fewer than 5 gained today.
        return !IsChestFull() && TodayNum(globalData.chestGetNumToday, globalData.chestGetTimeStamp) < ChestsPerDay;
    }

    /// <summary>
    /// A silver chest, or one time in four a gold one.
    /// </summary>
    public static void AddRandomChest()
    {
        // Range(0, 4) returns 0 to 3, so 0 comes one time in four.
        chests.Add(new ChestData(UnityEngine.Random.Range(0, 4) == 0 ? GoldChestId : SilverChestId));
        // TodayNum first zeroes yesterday's count, so the first chest of a day stores 1.
        globalData.chestGetNumToday = TodayNum(globalData.chestGetNumToday, globalData.chestGetTimeStamp) + 1;
        globalData.chestGetTimeStamp = Now();
    }

    /// <summary>
    /// Takes the first chest; the next one must be unlocked anew.
    /// </summary>
    public static void RemoveChest()
    {
        // The list must hold a chest, as RemoveAt(0) throws on an empty list.
        chests.RemoveAt(0);
        globalData.chestOpenTimeStamp = 0;
    }

    /// <summary>
    /// True when the first chest's unlock, once started, has run its time.
    /// </summary>
    public static bool CanGetChestReward()
    {
        if (chests.Count == 0 || globalData.chestOpenTimeStamp == 0)
            return false;
        // Silver 1001 / 1000 is 1 and takes the silver time; gold 2001 gives 2 and the gold time.
        int opentime = ConfigConstantDataMgr.GetInt(chests[0].id / 1000 == 1 ? "chest_silver_open_time" : "chest_gold_open_time");
        // Strictly greater, so the exact second the time runs out still returns false.
        return Now() > globalData.chestOpenTimeStamp + opentime;
    }
    #endregion

    #region purchases and shop records
    public static PurchaseData GetPurchaseDataById(int id)
    {
        PurchaseData data;
        purchases.TryGetValue(id, out data);
        return data;
    }

    public static void SetPurchaseData(int id, int buy_num)
    {
        PurchaseData data = GetPurchaseDataById(id);
        // An existing record keeps its first buy time; a new one is stamped now.
        SetPurchaseData(id, data != null ? data.buy_timestamp : Now(), buy_num);
    }

    public static void SetPurchaseData(int id, int buy_timestamp, int buy_num)
    {
        // A new record object replaces any stored one.
        purchases[id] = new PurchaseData { purchase_id = id, buy_num = buy_num, buy_timestamp = buy_timestamp };
    }

    public static int GetGiftBagDataBuyNum(string key)
    {
        int num;
        giftBagBuyNums.TryGetValue(key, out num);
        return num;
    }

    public static void SetGiftBagDataBuyNum(string key, int num)
    {
        giftBagBuyNums[key] = num;
    }

    public static void ClearAllGiftBagDatas()
    {
        giftBagBuyNums.Clear();
    }

    public static void SetPropStrengthenData(int propId, int lv)
    {
        strengthenLvs[propId] = lv;
    }

    public static int GetPropStrengthenLv(int propId)
    {
        int lv;
        strengthenLvs.TryGetValue(propId, out lv);
        return lv;
    }

    public static void ClearAllStrengthenDatas()
    {
        strengthenLvs.Clear();
    }
    #endregion

    #region tasks
    private static void TaskAdd(TaskType type, int num, int id = 0)
    {
        int cur;
        // The key is the type number and id: item 2 picked up gives "8_2"; types without an id use
        // _0.
        tasks.TryGetValue((int)type + "_" + id, out cur);
        tasks[(int)type + "_" + id] = cur + num;
    }

    private static void TaskBest(TaskType type, int num)
    {
        int cur;
        tasks.TryGetValue((int)type + "_0", out cur);
        // Keeps the best value: combos of 12 then 7 leave 12.
        tasks[(int)type + "_0"] = Math.Max(cur, num);
    }

    public static int GetTaskNum(TaskType type, int id)
    {
        int num;
        tasks.TryGetValue((int)type + "_" + id, out num);
        return num;
    }

    public static void SetTaskNum(int type, int num)
    {
        // Writes only the id-0 counter of the type number given.
        tasks[type + "_0"] = num;
    }

    public static void ClearAllTasks()
    {
        tasks.Clear();
    }

    public static void TaskAddJump(int num) { TaskAdd(TaskType.Jump, num); }
    public static void TaskAddRoll(int num) { TaskAdd(TaskType.Roll, num); }
    public static void TaskAddSpendDiamond(int num) { TaskAdd(TaskType.SpendDiamond, num); }
    public static void TaskAddSpendGold(int num) { TaskAdd(TaskType.SpendGold, num); }
    public static void TaskAddSpendTili(int num) { TaskAdd(TaskType.SpendTili, num); }
    public static void TaskFinishInfiniteTimes() { TaskAdd(TaskType.FinishInfiniteTimes, 1); }
    public static void TaskTotalKillMonster(int num) { TaskAdd(TaskType.TotalKillMonster, num); }
    public static void TaskTotalRefleshCoins(int num) { TaskAdd(TaskType.TotalCoins, num); }
    public static void TaskTotalSkillTimes(int num) { TaskAdd(TaskType.TotalSkillTimes, num); }
    /// <summary>
    /// These four record a best, not a sum.
    /// </summary>
    public static void TaskCombo(int num) { TaskBest(TaskType.Combo, num); }
    public static void TaskRefleshInfiniteScore(int score) { TaskBest(TaskType.InfiniteScore, score); }
    public static void TaskRefleshTaskScore(int score) { TaskBest(TaskType.TaskScore, score); }
    public static void TaskSingleChangeBody(int num) { TaskBest(TaskType.SingleChangeBody, num); }

    public static void TaskPickUpItem(List<ItemData> datas)
    {
        // Counted under each picked item's id.
        foreach (ItemData data in datas)
            TaskAdd(TaskType.PickUpItem, data.num, data.id);
    }

    public static void TaskTotalChangeXHero(Dictionary<int, int> heroTimes)
    {
        // Counted under each hero id, one key per hero.
        foreach (KeyValuePair<int, int> pair in heroTimes)
            TaskAdd(TaskType.TotalChangeXHero, pair.Value, pair.Key);
    }

    public static void TaskTotalChangeXHeroKillMonster(Dictionary<int, int> heroKills)
    {
        foreach (KeyValuePair<int, int> pair in heroKills)
            TaskAdd(TaskType.TotalChangeXHeroKillMonster, pair.Value, pair.Key);
    }
    #endregion
}
