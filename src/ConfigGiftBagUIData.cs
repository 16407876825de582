/// <summary>
/// A gift bag as the gift window shows it; main_window is the main menu's button slot it sits in
/// (1 first, 2 jijie, 0 none).
/// </summary>
public class ConfigGiftBagUIData
{
    public int id;
    public string gift_name;
    public int purchase_id;
    public int main_window;
}
