/// <summary>
/// A message box text: caption and content (content may hold {0} arguments and a literal \n).
/// </summary>
public class ConfigTipsData
{
    public int id;
    public string caption;
    public string content;
}
