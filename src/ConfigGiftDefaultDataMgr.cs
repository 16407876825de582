using System;
using System.Collections.Generic;

/// <summary>
/// The gift bags offered by themselves in each place of the game, their defaults from the table
/// GiftDefault and the channel's own settings from the phone's side (ClassifySystemConfig).
/// </summary>
public class ConfigGiftDefaultDataMgr
{
    private static readonly string[] Scenes = { "city", "diamond", "gold", "kupao", "levelfail", "levelpass", "result", "tili" };

    /// <summary>
    /// Layout of the dungeon result's buy-all button: 0 paid, 1 and 2 with hints.
    /// </summary>
    public static int pattern;

    /// <summary>
    /// How a bundle offer pays: 0 asks first, 1 asks and pays after a delay, 2 pays at once.
    /// </summary>
    public static int sdk_logic;

    private static List<GiftBagWindow.GiftDefaultData> m_datas;
    private static Dictionary<string, List<GiftBagWindow.GiftDefaultData>> m_scenes;

    public static List<GiftBagWindow.GiftDefaultData> CityWindowDefaultGiftDatas { get { return Scene("city"); } }
    public static List<GiftBagWindow.GiftDefaultData> DiamondSceneDefaultGiftDatas { get { return Scene("diamond"); } }
    public static List<GiftBagWindow.GiftDefaultData> GoldSceneDefaultGiftDatas { get { return Scene("gold"); } }
    public static List<GiftBagWindow.GiftDefaultData> KupaoShopDefaultGiftDatas { get { return Scene("kupao"); } }
    public static List<GiftBagWindow.GiftDefaultData> LevelFailDefaultGiftDatas { get { return Scene("levelfail"); } }
    public static List<GiftBagWindow.GiftDefaultData> LevelPassDefaultGiftDatas { get { return Scene("levelpass"); } }
    public static List<GiftBagWindow.GiftDefaultData> ResultWindowDefaultGiftDatas { get { return Scene("result"); } }
    public static List<GiftBagWindow.GiftDefaultData> TiliSceneDefaultGiftDatas { get { return Scene("tili"); } }

    /// <summary>
    /// Back to the table's defaults: pattern and sdk_logic 0, each place offering the gifts that
    /// name it in their scenes.
    /// </summary>
    public static void InitConfig()
    {
        m_datas = ConfigReader.Load<GiftBagWindow.GiftDefaultData>("GiftDefault");
        pattern = 0;
        sdk_logic = 0;
        m_scenes = new Dictionary<string, List<GiftBagWindow.GiftDefaultData>>();
        for (int i = 0; i < Scenes.Length; ++i)
        {
            string scene = Scenes[i];
            m_scenes[scene] = m_datas.FindAll(d => Array.IndexOf(d.scenes, scene) >= 0);
        }
    }

    /// <summary>
    /// Reads the channel's settings sent by the phone's side: parts key=value joined by ';', keys
    /// pattern and sdk_logic and the places (city, diamond, gold, kupao, levelfail, levelpass, result,
    /// tili) with the gift ids offered there joined by ',' (empty: none), e.g.
    /// "pattern=1;sdk_logic=0;city=1,2;gold=". A place not named keeps its list.
    /// </summary>
    public static void ClassifySystemConfig(string msg)
    {
        Check();
        foreach (string part in msg.Split(';'))
        {
            string[] kv = part.Split('=');
            if (kv[0] == "pattern")
                pattern = int.Parse(kv[1]);
            else if (kv[0] == "sdk_logic")
                sdk_logic = int.Parse(kv[1]);
            else if (m_scenes.ContainsKey(kv[0]))
                m_scenes[kv[0]] = m_datas.FindAll(d => Array.IndexOf(kv[1].Split(','), d.Id.ToString()) >= 0);
        }
    }

    /// <summary>
    /// True when the table holds default gifts.
    /// </summary>
    public static bool IsVaild()
    {
        Check();
        return m_datas.Count > 0;
    }

    public static GiftBagWindow.GiftDefaultData GetGiftDefaultDataById(int id)
    {
        Check();
        return m_datas.Find(d => d.Id == id);
    }

    /// <summary>
    /// The gift to offer from a place's list: its first, null for none. Whether it may open is
    /// GiftBagWindow.CheckOpen's call.
    /// </summary>
    public static GiftBagWindow.GiftDefaultData GetData(List<GiftBagWindow.GiftDefaultData> list)
    {
        return list != null && list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// A shuffled copy of list.
    /// </summary>
    public static List<T> RandomSortList<T>(List<T> list)
    {
        Utils.RndSequences<T> order = new Utils.RndSequences<T>(list.ToArray());
        List<T> result = new List<T>();
        while (result.Count < list.Count)
            result.Add(order.Gen());
        return result;
    }

    private static List<GiftBagWindow.GiftDefaultData> Scene(string scene)
    {
        Check();
        return m_scenes[scene];
    }

    private static void Check()
    {
        if (m_datas == null)
            InitConfig();
    }
}
