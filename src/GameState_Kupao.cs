/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class GameState_Kupao : GameState
{
    public override string Name()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public override bool IsState(string stateName)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public override void Update()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected override void AddWindowList()
    {
        throw new System.NotImplementedException("Run issue");
    }
}
