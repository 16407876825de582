/// <summary>
/// Stand-in until the Combat issue: only the members its callers need.
/// </summary>
public class Buff_ExtraScoreAdd : Buff
{
    public Buff_ExtraScoreAdd(int buffId)
        : base(buffId)
    {
        throw new System.NotImplementedException("Combat issue");
    }
}
