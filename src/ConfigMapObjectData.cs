/// <summary>
/// One object laid on a piece of a group when that piece uses scheme: item_id on lane track
/// (0 left, 1 middle, 2 right) at height y and z metres from the piece's start. It appears only from
/// min_distance of the run on, and before max_distance when that is above 0.
/// </summary>
public class ConfigMapObjectData
{
    public int id;
    public int group;
    public int scheme;
    public int item_id;
    public int track;
    public float y;
    public float z;
    public float min_distance;
    public float max_distance;
    public int score_add;

    public bool IsActive(float distance)
    {
        return distance >= min_distance && (max_distance <= 0 || distance < max_distance);
    }
}
