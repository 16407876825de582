/// <summary>
/// Stand-in until the Combat issue: only the members its callers need.
/// </summary>
public class Buff_ExtraHp : Buff
{
    public Buff_ExtraHp(int buffId)
        : base(buffId)
    {
        throw new System.NotImplementedException("Combat issue");
    }
}
