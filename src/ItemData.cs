/// <summary>
/// An item id with a count: a reward line, a pick-up tally or a stock change.
/// </summary>
public class ItemData
{
    public int id;
    public int num;

    public ItemData(int id, int num)
    {
        this.id = id;
        this.num = num;
    }
}
