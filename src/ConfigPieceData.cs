/// <summary>
/// A piece of road: the view it is made from and the map-object schemes it may carry. Infinite runs
/// use the group of the constant infinite_piece_group, dungeons their piece_group.
/// </summary>
public class ConfigPieceData
{
    public int id;
    public int group;
    public string view;
    public int[] scheme;
    public int head;
}
