using System;
using System.Collections.Generic;
using GiftDefaultData = GiftBagWindow.GiftDefaultData;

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

    private static List<GiftDefaultData> m_datas;
    private static Dictionary<string, List<GiftDefaultData>> m_scenes;

    public static List<GiftDefaultData> CityWindowDefaultGiftDatas { get { return Scene("city"); } }
    public static List<GiftDefaultData> DiamondSceneDefaultGiftDatas { get { return Scene("diamond"); } }
    public static List<GiftDefaultData> GoldSceneDefaultGiftDatas { get { return Scene("gold"); } }
    public static List<GiftDefaultData> KupaoShopDefaultGiftDatas { get { return Scene("kupao"); } }
    public static List<GiftDefaultData> LevelFailDefaultGiftDatas { get { return Scene("levelfail"); } }
    public static List<GiftDefaultData> LevelPassDefaultGiftDatas { get { return Scene("levelpass"); } }
    public static List<GiftDefaultData> ResultWindowDefaultGiftDatas { get { return Scene("result"); } }
    public static List<GiftDefaultData> TiliSceneDefaultGiftDatas { get { return Scene("tili"); } }

    /// <summary>
    /// Back to the table's defaults: pattern and sdk_logic 0, each place offering the gifts that
    /// name it in their scenes.
    /// </summary>
    public static void InitConfig()
    {
        m_datas = ConfigReader.Load<GiftDefaultData>("GiftDefault");
        pattern = 0;
        sdk_logic = 0;
        m_scenes = new Dictionary<string, List<GiftDefaultData>>();
        for (int i = 0; i < Scenes.Length; ++i)
        {
            string scene = Scenes[i];
            m_scenes[scene] = m_datas.FindAll(d => Array.IndexOf(d.scenes, scene) >= 0);
        }
    }

    /// <summary>
    /// Reads the channel's settings sent by the phone's side: parts key=value joined by ';', keys
    /// pattern and sdk_logic (0, 1 or 2) and the places (city, diamond, gold, kupao, levelfail,
    /// levelpass, result, tili) with the gift ids offered there joined by ',' (empty: none), e.g.
    /// "pattern=1;sdk_logic=0;city=1,2;gold=". A place not named keeps its list. A string with any
    /// other part changes nothing.
    /// </summary>
    public static void ClassifySystemConfig(string msg)
    {
        Check();
        if (string.IsNullOrEmpty(msg))
        {
            Logger.Error("ClassifySystemConfig: empty settings, defaults kept");
            return;
        }

        int newPattern = pattern;
        int newSdkLogic = sdk_logic;
        Dictionary<string, List<GiftDefaultData>> newScenes = new Dictionary<string, List<GiftDefaultData>>(m_scenes);
        foreach (string part in msg.Split(';'))
        {
            if (part.Trim().Length == 0)
                continue;

            int eq = part.IndexOf('=');
            string key = eq > 0 ? part.Substring(0, eq).Trim() : string.Empty;
            string value = eq > 0 ? part.Substring(eq + 1).Trim() : string.Empty;
            bool ok;
            if (key == "pattern")
                ok = int.TryParse(value, out newPattern) && newPattern >= 0 && newPattern <= 2;
            else if (key == "sdk_logic")
                ok = int.TryParse(value, out newSdkLogic) && newSdkLogic >= 0 && newSdkLogic <= 2;
            else if (newScenes.ContainsKey(key))
                ok = ParseGifts(value, newScenes, key);
            else
                ok = false;

            if (!ok)
            {
                Logger.Error("ClassifySystemConfig: bad part '{0}' in '{1}', defaults kept", part, msg);
                return;
            }
        }

        pattern = newPattern;
        sdk_logic = newSdkLogic;
        m_scenes = newScenes;
    }

    private static bool ParseGifts(string value, Dictionary<string, List<GiftDefaultData>> scenes, string scene)
    {
        List<GiftDefaultData> list = new List<GiftDefaultData>();
        foreach (string s in value.Split(','))
        {
            if (s.Trim().Length == 0)
                continue;

            int id;
            GiftDefaultData data = int.TryParse(s, out id) ? GetGiftDefaultDataById(id) : null;
            if (data == null)
                return false;
            list.Add(data);
        }
        scenes[scene] = list;
        return true;
    }

    /// <summary>
    /// True when the table holds default gifts.
    /// </summary>
    public static bool IsVaild()
    {
        Check();
        return m_datas.Count > 0;
    }

    public static GiftDefaultData GetGiftDefaultDataById(int id)
    {
        Check();
        return m_datas.Find(d => d.Id == id);
    }

    /// <summary>
    /// The gift to offer from a place's list: its first, null for none. Whether it may open is
    /// GiftBagWindow.CheckOpen's call.
    /// </summary>
    public static GiftDefaultData GetData(List<GiftDefaultData> list)
    {
        return list != null && list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// A shuffled copy of list.
    /// </summary>
    public static List<T> RandomSortList<T>(List<T> list)
    {
        List<T> result = new List<T>(list);
        for (int i = result.Count - 1; i > 0; --i)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T t = result[i];
            result[i] = result[j];
            result[j] = t;
        }
        return result;
    }

    private static List<GiftDefaultData> Scene(string scene)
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
