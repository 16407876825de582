/// <summary>
/// A chest waiting in the chest window. Its type is id / 1000: 1 silver, 2 gold.
/// </summary>
public class ChestData
{
    public int id;

    public ChestData(int id)
    {
        this.id = id;
    }
}
