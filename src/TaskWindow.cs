/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class TaskWindow : SingletonWindow<TaskWindow>
{
    public TaskWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "TaskWindow"; } }

    public static void CheckData()
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void RewardForRefreshTask(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
