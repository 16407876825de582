/// <summary>
/// Stand-in until the Progress issue: only the members its callers need.
/// </summary>
public class MapWindow : SingletonWindow<MapWindow>
{
    public MapWindow()
        : base(WindowDef.LayerType.Panel1)
    {
    }

    public override string Bundle { get { return "MapWindow"; } }

    public static int curDungeonId;

    public static bool openWithDetail;

    public static void IntoNewbiePlay()
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void RefleshStarReward()
    {
        throw new System.NotImplementedException("Progress issue");
    }

    public void RewardForBuySuperTili(ConfigPurchaseData data)
    {
        throw new System.NotImplementedException("Progress issue");
    }
}
