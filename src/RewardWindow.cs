using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the items a player got, one cell (icon, "name xN") per item in a row, under a title.
/// A list given by the caller is only shown (the caller granted it); with no list, the type names
/// where the reward comes from and the window grants it: TypePurchase and TypeRestorePurchase the
/// purchase in ConfigPurchaseDataMgr.CurPurchaseData, TypeStarReward the next unclaimed star tier.
/// The close handles run once when the window closes.
/// </summary>
public class RewardWindow : SingletonWindow<RewardWindow>
{
    public const int TypePurchase = 3;
    public const int TypeStarReward = 5;
    public const int TypeRestorePurchase = 8;

    private const float CellSpacing = 160f;

    private UILabel m_title;
    private UILabel m_desc;
    private GameObject m_itemTemplate;
    private List<GameObject> m_cells = new List<GameObject>();
    private Action m_closeHandle;

    public RewardWindow()
        : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "RewardWindow"; } }

    public void Open(List<ItemData> items, string title)
    {
        Open(0, items, title, string.Empty);
    }

    public void Open(int type, List<ItemData> items, string title, string desc = "")
    {
        if (items == null)
        {
            items = GetRewardByType(type);
            GameData.AddItem(items);
        }
        m_title.text = title;
        m_desc.text = desc;
        ShowItems(items);
        base.Open();
    }

    public void OpenByType(int type, List<ItemData> items, string title, string desc)
    {
        Open(type, items, title, desc);
    }

    /// <summary>
    /// Runs at the next close, whether added before or after Open.
    /// </summary>
    public void AddCloseHandle(Action handle)
    {
        m_closeHandle += handle;
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_title = Find<UILabel>("AnchorCenter/lb_title");
        m_desc = Find<UILabel>("AnchorCenter/lb_desc");
        m_itemTemplate = Find("AnchorCenter/Item");
        m_itemTemplate.SetActive(false);
        Register("AnchorCenter/btn_ok").onClick = OnClickOk;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (!active && m_closeHandle != null)
        {
            // Cleared first: a handle may open this window again with a handle of its own.
            Action handle = m_closeHandle;
            m_closeHandle = null;
            handle();
        }
    }

    private static List<ItemData> GetRewardByType(int type)
    {
        if (type == TypeStarReward)
        {
            return ConfigDungeonStarRewardDataMgr.Get(GameData.dungeonData.Cur_StarReward_Lv + 1).GetRewardList();
        }
        if ((type == TypePurchase || type == TypeRestorePurchase) && ConfigPurchaseDataMgr.CurPurchaseData != null)
        {
            return ConfigReader.ToItems(ConfigPurchaseDataMgr.CurPurchaseData.items);
        }
        Logger.Error("RewardWindow: no reward of type {0}", type);
        return new List<ItemData>();
    }

    private void ShowItems(List<ItemData> items)
    {
        float left = -CellSpacing * (items.Count - 1) / 2f;
        for (int i = 0; i < items.Count; i++)
        {
            if (i >= m_cells.Count)
            {
                GameObject cell = UnityEngine.Object.Instantiate(m_itemTemplate, m_itemTemplate.transform.parent, false);
                cell.name = string.Format("Item_{0}", i + 1);
                m_cells.Add(cell);
            }
            GameObject go = m_cells[i];
            go.SetActive(true);
            go.transform.localPosition = new Vector3(left + CellSpacing * i, 0, 0);
            ConfigItemData data = ConfigItemDataMgr.Get(items[i].id);
            ConfigPlayerData hero = ConfigPlayerDataMgr.Get(items[i].id);
            Utils.Find<UISprite>(go, "icon").spriteName = data != null ? data.icon : hero != null ? hero.icon : string.Empty;
            Utils.Find<UILabel>(go, "Label").text = string.Format("{0} x{1}", data != null ? data.name : hero != null ? hero.name : items[i].id.ToString(), items[i].num);
        }
        for (int i = items.Count; i < m_cells.Count; i++)
        {
            m_cells[i].SetActive(false);
        }
    }

    private void OnClickOk(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
