/// <summary>
/// A dungeon run (MapWindow.curDungeonId): its pieces end after the dungeon's length, passing the
/// last one ends the run, and the end opens LevelResultWindow.
/// </summary>
public class KupaoModeTask : KupaoModeInfinite
{
    public override Types type { get { return Types.Task; } }

    public ConfigDungeonData dungeonData { get { return ConfigDungeonDataMgr.Get(MapWindow.curDungeonId); } }

    public override int pieceGroup { get { return dungeonData.piece_group; } }

    public override float length { get { return dungeonData.length; } }

    public override void Start()
    {
        PluginRequest.Instance.BeginLevel(MapWindow.curDungeonId.ToString());
    }

    public override void OnPieceLeave(PieceController owner)
    {
        Player.Instance.Stop();
        Over();
    }

    public override void Over()
    {
        SingletonWindow<HUDWindow>.Instance.Close();
        SingletonWindow<LevelResultWindow>.Instance.Open();
    }

    /// <summary>
    /// Whether objective index (its type reaching its value) is met by the run so far.
    /// </summary>
    public bool CheckObjectiveStatus(int index)
    {
        KupaoData data = Singleton<KupaoData>.Instance;
        int value = dungeonData.objective_values[index];
        switch (dungeonData.objective_types[index])
        {
            case ConfigDungeonData.ObjectiveTypes.Distance:
                return data.GetTotalDistance() >= value;
            case ConfigDungeonData.ObjectiveTypes.Score:
                return data.GetTotalScore() >= value;
            case ConfigDungeonData.ObjectiveTypes.Coins:
                return data.GetTotalCoins() >= value;
            case ConfigDungeonData.ObjectiveTypes.KillMonster:
                return data.numKillMonsters >= value;
        }
        return false;
    }
}
