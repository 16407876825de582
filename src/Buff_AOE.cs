/// <summary>
/// Stand-in until the Combat issue: only the members its callers need.
/// </summary>
public class Buff_AOE : Buff
{
    public Buff_AOE(int buffId)
        : base(buffId)
    {
        throw new System.NotImplementedException("Combat issue");
    }
}
