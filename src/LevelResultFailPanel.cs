using UnityEngine;

/// <summary>
/// The fail panel: the gold got, the dungeon's objectives with those met marked, and the ways to
/// get stronger (buttons the window registers).
/// </summary>
public class LevelResultFailPanel : DialogBase
{
    private static readonly string[] ObjectiveNames = { "", "距离", "得分", "金币", "击杀" };

    private UILabel lb_gold;

    public LevelResultFailPanel(GameObject go)
        : base(go)
    {
        lb_gold = Find<UILabel>("lb_gold");
    }

    public void RefreshTaskData(int gold)
    {
        lb_gold.text = gold.ToString();
        KupaoModeTask mode = Module<KupaoModeMgr>.Instance.To<KupaoModeTask>();
        for (int i = 0; i < 3; i++)
        {
            Find<UILabel>(string.Format("task_{0}", i + 1)).text = string.Format("{0} {1}",
                ObjectiveNames[(int)mode.dungeonData.objective_types[i]], mode.dungeonData.objective_values[i]);
            Find(string.Format("task_{0}/ok", i + 1)).SetActive(mode.CheckObjectiveStatus(i));
        }
    }
}
