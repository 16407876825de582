/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class KupaoModeTask : KupaoModeInfinite
{
    public ConfigDungeonData dungeonData { get { throw new System.NotImplementedException("Run issue"); } }

    public bool CheckObjectiveStatus(int index)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
