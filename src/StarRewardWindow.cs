/*
 * Shows the dungeon star reward chests one at a time and lets the player claim the next one.
 * OnStart clones one chest per configured reward into a scrolling row. Moving left or right,
 * opening the window and claiming each call Refresh, which destroys the reward slots and rebuilds
 * them for the selected chest. CurRewardIndex is the zero-based selected chest, and
 * GameData.dungeonData.Cur_StarReward_Lv counts chests already claimed. The claim button appears
 * only when the two match and enough stars are collected.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class StarRewardWindow : SingletonWindow<StarRewardWindow>
{
    GameObject itemTemplate;
    GameObject itemTarget;
    GameObject btn_sure;
    GameObject btn_hasget;
    GameObject baoXiang;
    UILabel lb_allget;
    UILabel lb_needstar;
    UILabel lb_curstar;
    UILabel lb_star;
    public ConfigDungeonStarRewardData data;
    int m_type;

    GameObject btn_left, btn_right;
    GameObject downGrid;
    int CurRewardIndex;

    List<StarRewardItem> itemList = new List<StarRewardItem>();

    /// <summary>
    /// Each array holds one layout per reward count: index n-1 for one to three rewards and index 3
    /// for four or more. In layout 3 rewards fill rows of four, 160 apart, with each row 170 lower.
    /// Three rewards start at -180 with step 180, landing at -180, 0 and 180.
    /// </summary>
    Vector3[] initPos = new Vector3[] { new Vector3(0, 80, 0), new Vector3(-100, 80, 0), new Vector3(-180, 80, 0), new Vector3(-240, 150, 0) };
    Vector2[] interval = new Vector2[] { new Vector2(0, 0), new Vector2(180, 0), new Vector2(180, 0), new Vector2(160, -170) };
    public StarRewardWindow()
        : base(WindowDef.LayerType.Panel3)
    {

    }
    public override string Bundle
    {
        get
        {
            return "StarRewardWindow";
        }
    }
    protected override void OnStart()
    {
        base.OnStart();
        this.itemTarget = Find("AnchorCenter/ItemList");
        this.itemTemplate = Find("AnchorCenter/Item");
        this.lb_allget = Find<UILabel>("AnchorCenter/lb_allget");
        this.lb_needstar = Find<UILabel>("AnchorCenter/lb_needstar");
        this.lb_curstar = Find<UILabel>("AnchorCenter/lb_curstar");
        this.lb_star = Find<UILabel>("AnchorCenter/lb_star");
        this.btn_sure = Find("AnchorCenter/Btn_sure");
        this.btn_hasget = Find("AnchorCenter/Btn_hasget");
        Register("AnchorCenter/btn_reback").onClick = OnClickClose;
        Register(this.btn_sure).onClick = OnClickGet;
        this.baoXiang = Find("AnchorCenter/baoxiang");
        btn_left = Find("AnchorCenter/btn_left");
        btn_right = Find("AnchorCenter/btn_right");
        Register(btn_left).onClick = OnClickLeft;
        Register(btn_right).onClick = OnClickRight;
        downGrid = Find("AnchorCenter/Down/grid");

        List<ConfigDungeonStarRewardData> starReward = ConfigDungeonStarRewardDataMgr.GetAll();
        for (int i = 0; i < starReward.Count; i++)
        {
            GameObject go = Utils.Instantiate(baoXiang, downGrid.transform);
            go.name = string.Format("Reward_{0}", i + 1);
        }
        baoXiang.SetActive(false);
    }

    void OnClickRight(GameObject go)
    {
        // The selected chest stays within the configured rewards. The row slides over 0.3 seconds
        // to x = index * -150, for example -450 for index 3.
        if (CurRewardIndex < ConfigDungeonStarRewardDataMgr.GetCount()-1)
        {
            CurRewardIndex++;
            Refresh();
            downGrid.transform.DOLocalMove(new Vector3(CurRewardIndex * -150, 0, 0), 0.3f);
        }
    }

    void OnClickLeft(GameObject go)
    {
        if (CurRewardIndex > 0)
        {
            CurRewardIndex--;
            Refresh();
            downGrid.transform.DOLocalMove(new Vector3(CurRewardIndex * -150, 0, 0), 0.3f);
        }
    }

    public override void Open()
    {
        base.Open();
    }
    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        if (active)
        {
            // Once every chest is claimed the level can exceed the last index, so the clamp keeps
            // showing the last chest. On opening, the row snaps into place without a tween.
            CurRewardIndex = Mathf.Clamp(GameData.dungeonData.Cur_StarReward_Lv, 0, downGrid.transform.childCount - 1);
            downGrid.transform.localPosition = new Vector3(CurRewardIndex * -150, 0, 0);
            Refresh();
        }
    }

    void InitData()
    {
        // Config records are keyed from 1, so the selected index is shifted by one and capped at
        // the last record.
        if (CurRewardIndex >= ConfigDungeonStarRewardDataMgr.GetCount())
        {
            data = ConfigDungeonStarRewardDataMgr.Get(ConfigDungeonStarRewardDataMgr.GetCount());
        }
        else
        {
            data = ConfigDungeonStarRewardDataMgr.Get(CurRewardIndex + 1);
        }

        if (data != null)
        {
            List<ItemData> itemDatas = data.GetRewardList();
            if (itemDatas != null)
            {
                int len = itemDatas.Count;
                // With zero rewards ind becomes -1, but the loop then never runs, so the arrays
                // are not indexed. Six rewards use layout 3, which puts item 4 on a second row at
                // (-240, -20).
                int ind = len < 4 ? len - 1 : 3;
                for (int i = 0; i < len; i++)
                {
                    // Refresh clears itemList before calling this, so every reward gets a new slot
                    // here.
                    if (i >= itemList.Count)
                    {
                        GameObject go = Utils.Instantiate(itemTemplate, itemTarget.transform);
                        go.name = string.Format("Item_{0}", i + 1);
                        go.transform.localPosition = new Vector3(initPos[ind].x + interval[ind].x * (i % 4), initPos[ind].y + interval[ind].y * (i / 4), initPos[ind].z);
                        go.SetActive(true);
                        itemList.Add(new StarRewardItem(go, itemDatas[i]));
                    }
                }
                itemTemplate.SetActive(false);
            }

            lb_star.text = string.Format("{0}/{1}", GameData.GetAllDungeonStar(), data.star);

            // The claim button appears only on the first unclaimed chest, and only once the total
            // star count reaches that chest's target. Otherwise btn_hasget shows in its place.
            if (GameData.GetAllDungeonStar() >= data.star && GameData.dungeonData.Cur_StarReward_Lv == CurRewardIndex)
            {
                btn_sure.SetActive(true);
                btn_hasget.SetActive(false);
                lb_allget.gameObject.SetActive(false);
            }
            else
            {
                btn_sure.SetActive(false);
                btn_hasget.SetActive(true);
                lb_allget.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < downGrid.transform.childCount; i++)
        {
            // Chests below the claimed count use the open sprite. Every chest is drawn at 0.4
            // scale and the selected one is enlarged to 0.6, which needs CurRewardIndex to be
            // within the cloned chests.
            downGrid.transform.GetChild(i).GetChild(0).gameObject.GetComponent<UISprite>().spriteName = i < GameData.dungeonData.Cur_StarReward_Lv ? "bg-baoxiang001_open" : "bg-baoxiang001";
            downGrid.transform.GetChild(i).localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }
        downGrid.transform.GetChild(CurRewardIndex).localScale = new Vector3(0.6f, 0.6f, 0.6f);
    }

    void Refresh()
    {
        RemoveAll();
        InitData();
    }

    public void RemoveAll()
    {
        if (itemList.Count > 0)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
            itemList.Clear();
            // Unused assets are unloaded only when slots were actually destroyed.
            Resources.UnloadUnusedAssets();
        }
    }

    public void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }

    private void OnClickGet(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        SingletonWindow<RewardWindow>.Instance.Open(RewardWindow.TypeStarReward, null, ConfigMultilingualDataMgr.Get(22).value);
        // The level is raised before Refresh so the claimed chest redraws open and the claim
        // button hides. OnClickRight then moves to the next chest, or does nothing on the last
        // one.
        GameData.dungeonData.Cur_StarReward_Lv++;
        Refresh();

        if (SingletonWindow<MapWindow>.Instance != null && SingletonWindow<MapWindow>.Instance.IsOpened)
        {
            SingletonWindow<MapWindow>.Instance.RefleshStarReward();
        }

        OnClickRight(null);
    }
}
