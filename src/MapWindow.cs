using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dungeon map: the dungeons open so far (up to the one after the furthest with stars) with
/// their stars; a dungeon's detail plays it for its stamina (short: the stamina offers) in the task
/// mode. The star-reward button shows the stars and whether the next tier can be claimed.
/// </summary>
public class MapWindow : SingletonWindow<MapWindow>
{
    public static int curDungeonId;
    // Set by a dungeon result: the map opens on the detail of curDungeonId.
    public static bool openWithDetail;

    private GameObject m_detail;
    private Dictionary<int, GameObject> m_items = new Dictionary<int, GameObject>();

    public MapWindow()
        : base(WindowDef.LayerType.Panel1)
    {
    }

    public override string Bundle { get { return "MapWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        m_detail = Find("AnchorCenter/detail");
        Register("AnchorTL/btn_close").onClick = OnClickClose;
        Register("AnchorCenter/detail/btn_play").onClick = OnClickPlay;
        Register("AnchorCenter/detail/btn_back").onClick = OnClickBack;
        Register("AnchorB/btn_star").onClick = OnClickStar;
        foreach (ConfigDungeonData data in ConfigDungeonDataMgr.GetAll())
            m_items.Add(data.id, Utils.AddRow(Wnd, "Dungeon_" + data.id, data.name, "", OnClickDungeon));
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (!active)
            return;

        int last = GameData.dungeonData.cur == 0 ? ConfigDungeonDataMgr.GetAll()[0].id : ConfigDungeonDataMgr.GetNextDungeonId(GameData.dungeonData.cur);
        foreach (KeyValuePair<int, GameObject> pair in m_items)
        {
            pair.Value.SetActive(pair.Key <= last);
            Utils.Find<UILabel>(pair.Value, "star").text = GameData.GetDungeonTotalStar(pair.Key) + "/3";
        }
        m_detail.SetActive(false);
        if (openWithDetail)
        {
            openWithDetail = false;
            ShowDetail(curDungeonId);
        }
        RefleshStarReward();
    }

    private void OnClickBack(GameObject go)
    {
        m_detail.SetActive(false);
    }

    private void OnClickStar(GameObject go)
    {
        SingletonWindow<StarRewardWindow>.Instance.Open();
    }

    private void OnClickDungeon(GameObject go)
    {
        ShowDetail(int.Parse(go.name.Split('_')[1]));
    }

    private void ShowDetail(int id)
    {
        AudioManager.PlayBtnClickSnd();
        curDungeonId = id;
        ConfigDungeonData data = ConfigDungeonDataMgr.Get(id);
        m_detail.SetActive(true);
        SetUILabel("AnchorCenter/detail/lb_name", data.name);
        SetUILabel("AnchorCenter/detail/lb_star", GameData.GetDungeonTotalStar(id) + "/3");
        SetUILabel("AnchorCenter/detail/lb_cost", data.tili_cost.ToString());
    }

    /// <summary>
    /// The total of stars on the star-reward button, with its badge while the next tier's stars
    /// are reached.
    /// </summary>
    public void RefleshStarReward()
    {
        ConfigDungeonStarRewardData next = ConfigDungeonStarRewardDataMgr.Get(GameData.dungeonData.Cur_StarReward_Lv + 1);
        SetUILabel("AnchorB/btn_star/lb_star", GameData.GetAllDungeonStar().ToString());
        Find("AnchorB/btn_star/tanhao").SetActive(next != null && GameData.GetAllDungeonStar() >= next.star);
    }

    /// <summary>
    /// Infinite stamina (tili_infinite) plays for free; the spend is counted for the tasks either
    /// way. Short of stamina, the free-stamina ad is offered while the day allows, else the
    /// infinite stamina pack, and the run does not start.
    /// </summary>
    private void OnClickPlay(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        int cost = ConfigDungeonDataMgr.Get(curDungeonId).tili_cost;
        if (GameData.globalData.tili_infinite == 0)
        {
            if (GameData.globalData.tili < cost)
            {
                OfferTili();
                return;
            }
            GameData.globalData.tili -= cost;
        }
        GameData.TaskAddSpendTili(cost);
        Play();
    }

    private void OfferTili()
    {
        if (GameData.globalData.CanAdFreeTiliReward())
        {
            ConfigTipsData tips = ConfigTipsDataMgr.Get(10064);
            MessageBox.Open(tips.caption, tips.content.Replace("\\n", "\n"), MessageBox.Mode.OkCancelAds, o =>
            {
                SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
            });
            return;
        }
        ConfigTipsData data = ConfigTipsDataMgr.Get(10067);
        ConfigPurchaseData purData = ConfigPurchaseDataMgr.Get(40060403);
        MessageBox.Open(data.caption, data.content, string.Format("{0}元购买", purData.price / 100), ConfigMultilingualDataMgr.Get(13).value,
            MessageBox.Mode.OkCancel, o => ShopWindow.Buy(purData, PluginResponse.PurchaseAction.Action_BuySuperTili), o =>
            {
                SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Tili);
            }, null);
    }

    /// <summary>
    /// The infinite stamina pack bought: its items are granted and stamina is no longer spent.
    /// </summary>
    public void RewardForBuySuperTili(ConfigPurchaseData data)
    {
        SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypePurchase, null, ConfigMultilingualDataMgr.Get(22).value);
        GameData.globalData.tili_infinite = 1;
    }

    /// <summary>
    /// The newbie guide's run: the first dungeon, no stamina spent.
    /// </summary>
    public static void IntoNewbiePlay()
    {
        curDungeonId = ConfigDungeonDataMgr.GetAll()[0].id;
        Play();
    }

    private static void Play()
    {
        Module<KupaoModeMgr>.Instance.SetMode(IKupaoMode.Types.Task);
        Singleton<GameStateMgr>.Instance.ChangeState("GameState_Kupao");
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
