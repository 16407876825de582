/// <summary>
/// A named setting; value is text, a number or a list a|b|c.
/// </summary>
public class ConfigConstantData
{
    public string key;
    public string value;
}
