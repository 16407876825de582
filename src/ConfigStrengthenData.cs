/// <summary>
/// A level of a start prop's strengthening and its gold price.
/// </summary>
public class ConfigStrengthenData
{
    public int prop_id;
    public int lv;
    public int price;
}
