/// <summary>
/// Stand-in until the Combat issue: only the members its callers need.
/// </summary>
public class Buff_ChangeBodyTimeAdd : Buff
{
    public Buff_ChangeBodyTimeAdd(int buffId)
        : base(buffId)
    {
        throw new System.NotImplementedException("Combat issue");
    }
}
