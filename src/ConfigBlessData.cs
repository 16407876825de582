/// <summary>
/// The blessings a blessing item can roll: one of buffs is drawn.
/// </summary>
public class ConfigBlessData
{
    public int item_id;
    public int[] buffs;
}
