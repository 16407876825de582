using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily tasks: each shows the day's counter (GameData.Task*) against its goal and, once done,
/// gives its reward once. A new day clears the counters and the rewards taken; so does the bought
/// refresh.
/// </summary>
public class TaskWindow : SingletonWindow<TaskWindow>
{
    private Dictionary<ConfigTaskData, GameObject> m_items = new Dictionary<ConfigTaskData, GameObject>();

    public TaskWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "TaskWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = go => Close();
        Register("AnchorCenter/btn_refresh").onClick = OnClickRefresh;
        GameObject template = Find("AnchorCenter/Item");
        foreach (ConfigTaskData data in ConfigTaskDataMgr.GetAll())
        {
            ConfigTaskData task = data;
            GameObject item = Utils.Instantiate(template, template.transform.parent);
            item.name = "Task_" + data.id;
            Utils.Find<UILabel>(item, "name").text = data.name;
            Register(Utils.Find(item, "btn_get")).onClick = go => OnClickGet(task);
            m_items.Add(data, item);
        }
        template.SetActive(false);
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
        foreach (KeyValuePair<ConfigTaskData, GameObject> pair in m_items)
        {
            int num = GameData.GetTaskNum(pair.Key.type, pair.Key.target);
            bool rewarded = GameData.globalData.taskRewarded.Contains(pair.Key.id);
            Utils.Find<UILabel>(pair.Value, "progress").text = string.Format("{0}/{1}", Mathf.Min(num, pair.Key.num), pair.Key.num);
            Utils.Find(pair.Value, "btn_get").SetActive(num >= pair.Key.num && !rewarded);
            Utils.Find(pair.Value, "done").SetActive(rewarded);
        }
    }

    /// <summary>
    /// Runs every second in the menu: the first call on a new day starts the day's tasks anew.
    /// </summary>
    public static void CheckData()
    {
        if (GameMgr.DiffDay(GameData.globalData.taskTimestamp) == 0)
            return;
        GameData.ClearAllTasks();
        GameData.globalData.taskRewarded.Clear();
        GameData.globalData.taskTimestamp = (int)Clock.Instance.seconds;
    }

    private void OnClickGet(ConfigTaskData data)
    {
        AudioManager.PlayBtnClickSnd();
        GameData.globalData.taskRewarded.Add(data.id);
        GameData.AddItem(data.GetRewardList());
        SingletonWindow<RewardWindow>.Instance.Open(data.GetRewardList(), ConfigMultilingualDataMgr.Get(22).value);
        Reflesh();
    }

    private void OnClickRefresh(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ConfigPurchaseData data = ConfigPurchaseDataMgr.Get(ConfigConstantDataMgr.GetInt("task_refresh_purchase"));
        MessageBox.Open(data.name, data.desc, string.Format("￥ {0}元", data.price / 100), null, MessageBox.Mode.Ok,
            o => ShopWindow.Buy(data, PluginResponse.PurchaseAction.Action_RefreshTask));
    }

    public void RewardForRefreshTask(ConfigPurchaseData data)
    {
        GameData.ClearAllTasks();
        GameData.globalData.taskRewarded.Clear();
        Reflesh();
    }
}
