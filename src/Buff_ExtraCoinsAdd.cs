/// <summary>
/// Stand-in until the Combat issue: only the members its callers need.
/// </summary>
public class Buff_ExtraCoinsAdd : Buff
{
    public Buff_ExtraCoinsAdd(int buffId)
        : base(buffId)
    {
        throw new System.NotImplementedException("Combat issue");
    }
}
