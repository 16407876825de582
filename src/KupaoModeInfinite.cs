/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class KupaoModeInfinite : IKupaoMode
{
    public void ReviveContinuePlay()
    {
        throw new System.NotImplementedException("Run issue");
    }
}
