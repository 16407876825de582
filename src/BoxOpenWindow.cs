/*
 * Shows a reward chest opening and credits its items to the player, then decides what to show
 * after the player confirms. Open stores the reward list, the box style and the effect flag, and
 * Refresh runs each time the window becomes active. Refresh resets the closed box and starts a
 * coroutine that swaps to the open box after one second, fills up to three reward slots and
 * credits each item. A second later it enables the confirm button. The click handler then may
 * reopen this window for the next infinite-score reward, or offer a gift bag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxOpenWindow: SingletonWindow<BoxOpenWindow>
{    
    private GameObject box_close; 
    private GameObject box_open;
    private GameObject btn_sure;
    private GameObject open_effect;

    private int box_id;
    private List<GameObject>  objs = new List<GameObject>();
    private List<ItemData> datas = new List<ItemData>();
    /// <summary>
    /// Gates the confirm click; it is set to true only at the end of ShowBoxAnimation.
    /// </summary>
    private bool animationDone = false;
    private UILabel[] nums;
    private UISprite[] icons;
    private UILabel[] names;

    /// <summary>
    /// Number of reward slots (icon_1 to icon_3); this also bounds how many items ShowBoxAnimation
    /// displays and credits.
    /// </summary>
    private const int MAX_NUM = 3;

    private bool need_ui_chengjiudacheng_effect = false;
    private GameObject ui_chengjiudacheng_effect001;

    /// <summary>
    /// Selects which closed/open box pair is animated: 0 uses the unsuffixed pair, 1 the "1" pair,
    /// and any other value the "2" pair.
    /// </summary>
    private int m_boxType;

    private GameObject box_close1;
    private GameObject box_open1;

    private GameObject box_open2;
    private GameObject box_close2;

    public BoxOpenWindow() : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "BoxOpenWindow"; } }

    public void Open(List<ItemData> lists, bool _need_ui_chengjiudacheng_effect, int boxType)
    {
        // The list, flag and box type are stored before Open() so that Refresh reads the new
        // values when the window activates.
        datas = lists;
        need_ui_chengjiudacheng_effect = _need_ui_chengjiudacheng_effect;

        m_boxType = boxType;
        Open();
    }

    protected override void OnStart()
    {
        base.OnStart();
        box_close = Find("AnchorCenter/box_close");
        box_open = Find("AnchorCenter/box_open");

        box_close1 = Find("AnchorCenter/box_close1");
        box_open1 = Find("AnchorCenter/box_open1");

        box_close2 = Find("AnchorCenter/box_close2");
        box_open2 = Find("AnchorCenter/box_open2");

        btn_sure = Find("AnchorCenter/btn_sure");
        open_effect = Find("AnchorCenter/ui_boxopen_effect03");

        nums = new UILabel[MAX_NUM];
        icons = new UISprite[MAX_NUM];
        names = new UILabel[MAX_NUM];
        // Slot paths are numbered from 1, so array index i maps to icon_{i+1}.
        for (int i = 0; i < MAX_NUM; ++i)
        {
            nums[i] = Find<UILabel>(string.Format("AnchorCenter/icon_{0}/num", i + 1));
            icons[i] = Find<UISprite>(string.Format("AnchorCenter/icon_{0}", i + 1));
            names[i] = Find<UILabel>(string.Format("AnchorCenter/icon_{0}/name", i + 1));
        }

        ui_chengjiudacheng_effect001 = Find("AnchorCenter/ui_chengjiudacheng_effect001");
        Register(btn_sure).onClick = OnClickSure;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            AudioManager.PlayWindowOpenSnd();
            Refresh();
        }
    }

    /// <summary>
    /// Puts the window back into its closed state: open box, confirm button and all reward icons
    /// hidden, closed box shown. It then starts the reveal coroutine.
    /// </summary>
    private void Refresh()
    {
        GameObject box_o = null;
        if (m_boxType == 0)
        {
            box_o = box_open;
        }
        else if(m_boxType == 1)
        {
            box_o = box_open1;
        }
        else
        {
            box_o = box_open2;
        }
        box_o.SetActive(false);

        btn_sure.SetActive(false);

        GameObject box_c = null;
        if (m_boxType == 0)
        {
            box_c = box_close;
        }
        else if (m_boxType == 1)
        {
            box_c = box_close1;
        }
        else
        {
            box_c = box_close2;
        }
        box_c.SetActive(true);

        TweenRotation tr = box_c.GetComponent<TweenRotation>();
        // Resetting before PlayForward makes a reused window replay the closed box rotation from
        // its start instead of from its finished pose.
        tr.ResetToBeginning();
        tr.PlayForward();

        for (int i=0;i<MAX_NUM;++i)
        {
            icons[i].gameObject.SetActive(false);
        }

        StartCoroutine(ShowBoxAnimation());

        ui_chengjiudacheng_effect001.SetActive(need_ui_chengjiudacheng_effect);

    }

    /// <summary>
    /// Timeline: wait one second, swap the closed box for the open one with sound, alpha and
    /// position tweens, fill the slots, wait one more second, then enable confirming.
    /// </summary>
    private IEnumerator ShowBoxAnimation()
    {
        yield return new WaitForSeconds(1);

        GameObject box_o = null;
        if (m_boxType == 0)
        {
            box_o = box_open;
        }
        else if (m_boxType == 1)
        {
            box_o = box_open1;
        }
        else
        {
            box_o = box_open2;
        }
        box_o.SetActive(true);

        GameObject box_c = null;
        if (m_boxType == 0)
        {
            box_c = box_close;
        }
        else if (m_boxType == 1)
        {
            box_c = box_close1;
        }
        else
        {
            box_c = box_close2;
        }
        box_c.SetActive(false);


        AudioManager.PlayAudio(6);
        TweenAlpha ap = box_o.GetComponent<TweenAlpha>();
        ap.ResetToBeginning();
        ap.PlayForward();

        TweenPosition tp = box_o.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();


        // Slots are filled only when the list fits. For example, with two items slot 3 is hidden
        // and slots 1 and 2 are filled. With four or more items no slot is shown and nothing is
        // credited here.
        if(datas.Count <= MAX_NUM)
        {
            for(int i=datas.Count;i<MAX_NUM;++i)
            {
                icons[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < datas.Count; ++i)
            {
                icons[i].gameObject.SetActive(true);
                icons[i].spriteName = ConfigItemDataMgr.Get(datas[i].id).icon;
                nums[i].text = string.Format("{0}", datas[i].num);
                names[i].text = ConfigItemDataMgr.Get(datas[i].id).name;
                // Items are credited at reveal time, not on confirm. Each grant is also reported
                // through PluginRequest with its id, name, count and a source label.
                GameData.AddItem(datas[i].id, datas[i].num);
                
                // The source label depends on the effect flag. It is true for the chained
                // infinite-score rewards opened from OnClickSure and false for chests opened from
                // BoxWindow.
                if (need_ui_chengjiudacheng_effect)
                {
                    PluginRequest.Instance.GetItem(datas[i].id.ToString(), ConfigItemDataMgr.Get(datas[i].id).name, datas[i].num, "无尽得分成就奖励");
                }
                else
                {
                    PluginRequest.Instance.GetItem(datas[i].id.ToString(), ConfigItemDataMgr.Get(datas[i].id).name, datas[i].num, "主界面开启宝箱奖励");
                }
            }
        }

        yield return new WaitForSeconds(1);
        btn_sure.SetActive(true);
        animationDone = true;
    }

    /// <summary>
    /// Ignored until the reveal finishes. After closing, the follow-up checks run in order, and the
    /// first one that applies returns.
    /// </summary>
    private void OnClickSure(GameObject go)
    {
        if (!animationDone)
        {
            return;
        }
        AudioManager.PlayBtnClickSnd();
        Close();

        // Lets an open shop window update its reward display after items were credited.
        if(SingletonWindow<KupaoShopWindow>.Instance != null && SingletonWindow<KupaoShopWindow>.Instance.IsOpened)
        {
            SingletonWindow<KupaoShopWindow>.Instance.RefreshReward();
        }

        // While the chest list window is open, no chained reward or gift bag is offered.
        if (SingletonWindow<BoxWindow>.Instance != null && SingletonWindow<BoxWindow>.Instance.IsOpened)        
        {
            return;
        }

        // The next infinite-score level is granted when the current level is below the configured
        // count and the last high score reaches the score of level+1. Example: level 2, count 5,
        // level 3 needs 1000, high score 1200 gives level 3's rewards and sets the level to 3.
        // Because this window reopens itself, each confirm can grant one more level.
        if (GameData.resultData.CurInfiniteRewardLv < ConfigInfiniteRewardDataMgr.GetCount() &&
            GameData.resultData.LastKuapoHighScore >= ConfigInfiniteRewardDataMgr.Get(GameData.resultData.CurInfiniteRewardLv+1).score)
        {
            if (GameData.resultData.CurInfiniteRewardLv >= ConfigInfiniteRewardDataMgr.GetCount())
            {
                SingletonWindow<BoxOpenWindow>.Instance.Open(ConfigInfiniteRewardDataMgr.Get(ConfigInfiniteRewardDataMgr.GetCount()).GetRewardList(), true, 0);
            }
            else
            {
                SingletonWindow<BoxOpenWindow>.Instance.Open(ConfigInfiniteRewardDataMgr.Get(GameData.resultData.CurInfiniteRewardLv+1).GetRewardList(), true, 0);
                GameData.resultData.CurInfiniteRewardLv = GameData.resultData.CurInfiniteRewardLv + 1;
            }
            return;
        }

        // After a run's result screen, one gift is picked from a copy of the configured defaults.
        // The gift bag opens only if CheckOpen accepts it. The method returns whenever defaults
        // exist, even if nothing opened.
        if (SingletonWindow<KupaoResultWindow>.Instance != null && SingletonWindow<KupaoResultWindow>.Instance.IsOpened)
        {
            if (ConfigGiftDefaultDataMgr.ResultWindowDefaultGiftDatas.Count > 0)
            {
                List<GiftBagWindow.GiftDefaultData> datas = new List<GiftBagWindow.GiftDefaultData>();

                for (int i = 0; i < ConfigGiftDefaultDataMgr.ResultWindowDefaultGiftDatas.Count; i++)
                {
                    datas.Add(ConfigGiftDefaultDataMgr.ResultWindowDefaultGiftDatas[i]);
                }

                GiftBagWindow.GiftDefaultData data = ConfigGiftDefaultDataMgr.GetData(datas);

                if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(data))
                {
                    SingletonWindow<GiftBagWindow>.Instance.Open();
                }
                return;
            }
        }

        // Same as above for the shop, but the candidates are shuffled before picking, and nothing
        // is offered while the newbie guide is active.
        if (SingletonWindow<KupaoShopWindow>.Instance != null && SingletonWindow<KupaoShopWindow>.Instance.IsOpened)
        {
            if (ConfigGiftDefaultDataMgr.KupaoShopDefaultGiftDatas.Count > 0)
            {
                if (!GuideWindow.HasNewbieGuide)
                {
                    List<GiftBagWindow.GiftDefaultData> datas = new List<GiftBagWindow.GiftDefaultData>();

                    for (int i = 0; i < ConfigGiftDefaultDataMgr.KupaoShopDefaultGiftDatas.Count; i++)
                    {
                        datas.Add(ConfigGiftDefaultDataMgr.KupaoShopDefaultGiftDatas[i]);
                    }

                    GiftBagWindow.GiftDefaultData data = ConfigGiftDefaultDataMgr.GetData(ConfigGiftDefaultDataMgr.RandomSortList(datas));

                    if (SingletonWindow<GiftBagWindow>.Instance.CheckOpen(data))
                    {
                        SingletonWindow<GiftBagWindow>.Instance.Open();
                    }
                }
                return;
            }
        }
    }
}
