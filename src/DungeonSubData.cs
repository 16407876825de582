/// <summary>
/// The stars saved for one dungeon: each is 1 once earned.
/// </summary>
public class DungeonSubData
{
    public int dung_st1;
    public int dung_st2;
    public int dung_st3;

    public int Stars
    {
        get { return dung_st1 + dung_st2 + dung_st3; }
    }
}
