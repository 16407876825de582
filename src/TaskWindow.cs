/*
 * Builds one row per configured task when the view starts. Each time the window is shown, it fills
 * every row from GameData: the counter for the task's type and target, and whether the task's id
 * is in globalData.taskRewarded. Claiming a reward adds the id to that list, grants the items and
 * redraws. CheckData and the bought refresh both empty the counters and the list; only CheckData
 * moves taskTimestamp.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily tasks: each shows the day's counter (GameData.Task*) against its goal and, once done,
/// gives its reward once. A new day clears the counters and the rewards taken; so does the bought
/// refresh.
/// </summary>
public class TaskWindow : SingletonWindow<TaskWindow>
{
    /// <summary>
    /// Keyed by the row object, so a click on a row's btn_get, a direct child of the row, finds its
    /// task through the button's parent.
    /// </summary>
    private Dictionary<GameObject, ConfigTaskData> m_items = new Dictionary<GameObject, ConfigTaskData>();

    public TaskWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "TaskWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        Register("AnchorCenter/btn_refresh").onClick = OnClickRefresh;
        foreach (ConfigTaskData data in ConfigTaskDataMgr.GetAll())
            m_items.Add(Utils.AddRow(Wnd, "Task_" + data.id, data.name, "btn_get", OnClickGet), data);
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            Reflesh();
        }
    }

    private void Reflesh()
    {
        foreach (KeyValuePair<GameObject, ConfigTaskData> pair in m_items)
        {
            int num = GameData.GetTaskNum(pair.Value.type, pair.Value.target);
            bool rewarded = GameData.globalData.taskRewarded.Contains(pair.Value.id);
            // The shown count is capped at the goal: 7 done against a goal of 5 shows 5/5.
            Utils.Find<UILabel>(pair.Key, "progress").text = string.Format("{0}/{1}", Mathf.Min(num, pair.Value.num), pair.Value.num);
            // Claimable only when the goal is met and the id is not yet taken; a taken task shows
            // done instead.
            Utils.Find(pair.Key, "btn_get").SetActive(num >= pair.Value.num && !rewarded);
            Utils.Find(pair.Key, "done").SetActive(rewarded);
        }
    }

    /// <summary>
    /// Runs every second in the menu: the first call on a new day starts the day's tasks anew.
    /// </summary>
    public static void CheckData()
    {
        // Any nonzero day difference resets. Storing now as the timestamp makes the later calls
        // that day return here.
        if (GameMgr.DiffDay(GameData.globalData.taskTimestamp) == 0)
            return;
        GameData.ClearAllTasks();
        GameData.globalData.taskRewarded.Clear();
        GameData.globalData.taskTimestamp = (int)Clock.Instance.seconds;
    }

    private void OnClickGet(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ConfigTaskData data = m_items[go.transform.parent.gameObject];
        // The id goes in before Reflesh, which then hides btn_get, so the same reward cannot be
        // claimed twice.
        GameData.globalData.taskRewarded.Add(data.id);
        GameData.AddItem(data.GetRewardList());
        SingletonWindow<RewardWindow>.Instance.Open(data.GetRewardList(), ConfigMultilingualDataMgr.Get(22).value);
        Reflesh();
    }

    private void OnClickRefresh(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(ConfigConstantDataMgr.GetInt("task_refresh_purchase"));
        // The price is divided with integer division for display: a price of 600 shows as 6.
        MessageBox.Open(data.name, data.desc, string.Format("￥ {0}元", data.price / 100), null, MessageBox.Mode.Ok,
            o => ShopWindow.Buy(data, PluginResponse.PurchaseAction.Action_RefreshTask));
    }

    public void RewardForRefreshTask(ConfigPurchaseData data)
    {
        // Clears the same state as CheckData but keeps taskTimestamp, so the next new day still
        // resets.
        GameData.ClearAllTasks();
        GameData.globalData.taskRewarded.Clear();
        Reflesh();
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
