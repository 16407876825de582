/// <summary>
/// A user-interface text, found by id or by key.
/// </summary>
public class ConfigMultilingualData
{
    public int id;
    public string key;
    public string value;
}
