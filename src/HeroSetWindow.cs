using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The heroes: an owned one shows its level and slot; another can be bought, or got its other way
/// (sign-in, fragments), through MainWindow_Player.CreatePlayer.
/// </summary>
public class HeroSetWindow : SingletonWindow<HeroSetWindow>
{
    // The hero whose purchase is on its way; PurchaseForCreate finishes it.
    private static int ms_buyId;
    private Dictionary<int, GameObject> m_items = new Dictionary<int, GameObject>();

    public HeroSetWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle { get { return "HeroSetWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        for (int id = 10001; id <= 10007; id++)
        {
            ConfigPlayerData data = ConfigPlayerDataMgr.Get(id);
            if (data == null)
                continue;
            m_items.Add(id, Utils.AddRow(Wnd, "Hero_" + id, data.name, "btn_buy", OnClickGet));
            Register(Utils.Find(m_items[id], "btn_get")).onClick = OnClickGet;
        }
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            Reflesh();
        }
    }

    private void Reflesh()
    {
        GameData.GlobalData g = GameData.globalData;
        foreach (KeyValuePair<int, GameObject> pair in m_items)
        {
            int lv = GameData.GetPlayerLevel(pair.Key);
            int slot = g.heroId1 == pair.Key ? 1 : g.heroId2 == pair.Key ? 2 : g.heroId3 == pair.Key ? 3 : 0;
            Utils.Find<UILabel>(pair.Value, "lv").text = lv > 0 ? string.Format("Lv{0} [{1}]", lv, slot) : string.Empty;
            Utils.Find(pair.Value, "btn_buy").SetActive(lv == 0);
            Utils.Find(pair.Value, "btn_get").SetActive(lv == 0);
        }
    }

    private void OnClickGet(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        ms_buyId = int.Parse(go.transform.parent.name.Split('_')[1]);
        MainWindow_Player.CreatePlayer(ms_buyId, go.name == "btn_buy");
    }

    private void OnClickClose(GameObject go)
    {
        OnClose();
    }

    public void OnClose()
    {
        Close();
        SingletonWindow<MainWindow>.Instance.btns_tl.HeroBtnEff(false);
    }

    /// <summary>
    /// The bundle offered for a hero short of currency was bought: its items are granted, then
    /// the hero's price (for fragments, the missing ones) is paid and the hero is created.
    /// </summary>
    public static void PurchaseForCreate(ConfigPurchaseData data)
    {
        GameData.AddItem(ConfigReader.ToItems(data.items));
        int[] cost = ConfigPlayerDataMgr.Get(ms_buyId).cost;
        if (cost.Length > 2)
            GameData.AddItem(cost[2], -(cost[1] - GameData.GetItemNum(cost[0])) * cost[3]);
        else
            GameData.AddItem(cost[0], -cost[1]);
        GameData.SucceedCreatePlayer(ms_buyId);
    }
}
