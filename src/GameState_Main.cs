/// <summary>
/// Stand-in until the Menu issue: only the members its callers need.
/// </summary>
public class GameState_Main : GameState
{
    public override string Name()
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public override bool IsState(string stateName)
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public override void Update()
    {
        throw new System.NotImplementedException("Menu issue");
    }

    protected override void AddWindowList()
    {
        throw new System.NotImplementedException("Menu issue");
    }
}
