/*
 * Lists the player's chests and runs a timed unlock on the first one. Each chest's id divided by
 * 1000 picks the silver or gold unlock duration. Pressing confirm the first time records a start
 * timestamp in global data. While the timer runs, a second press offers to finish early for
 * diamonds, and after it expires the chest opens for free. Opening hands the chest's rewards to
 * BoxOpenWindow and removes the chest. Refresh lays out the chest slots. HeartBeat, run at most
 * once a second from OnUpdate, updates the countdown, the button state and the diamond cost that
 * OnClickSure later charges.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxWindow: SingletonWindow<BoxWindow>
{
    private GameObject btn_close; 
    private GameObject opening_box;
    private GameObject box1;
    private GameObject box2;
    private GameObject box3;
    private GameObject btn_sure;
    /// <summary>
    /// Unscaled time of the last HeartBeat. Using unscaled time keeps the countdown ticking while
    /// Time.timeScale is 0.
    /// </summary>
    private float lastRefleshTime;
    /// <summary>
    /// Diamond price to skip the remaining wait. HeartBeat writes it and OnClickSure reads it, so
    /// the value charged can be up to one second old.
    /// </summary>
    private int cost = 0;
    private GameObject tip;



    public BoxWindow() : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "BoxWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        btn_close = Find("AnchorCenter/btn_close");
        opening_box = Find("AnchorCenter/opening_box");
        box1 = Find("AnchorCenter/box1_bg/box1");
        box2 = Find("AnchorCenter/box2_bg/box2");
        box3 = Find("AnchorCenter/box3_bg/box3");
        btn_sure = Find("AnchorCenter/btn_sure");
        tip = Find("AnchorCenter/tip");


        Register(btn_close).onClick = OnClickClose;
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

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if(Time.unscaledTime - lastRefleshTime < 1)
        {
            return;
        }

        lastRefleshTime = Time.unscaledTime;
        HeartBeat();

    }

    /// <summary>
    /// Shows one of three button states for the first chest: locked (timer not started), price
    /// (timer running) or unprice (timer finished).
    /// </summary>
    private void HeartBeat()
    {
        List<ChestData> lists = GameData.GetAllChest();
        if (lists.Count <= 0)
        {
            return;
        }

        // Chest category comes from the thousands part of the id. For example, id 1005 gives 1 and
        // the silver duration, and any other result uses the gold duration.
        int type = lists[0].id/1000;
        int opentime = 0;
        int now = 0;
        // Uses server time when synchronized, else the client clock. OnClickSure makes the same
        // choice when it records the start timestamp.
        if (Singleton<Clock>.Instance.IsTimeSynchronized())
        {
            now = (int)Singleton<Clock>.Instance.seconds;
        }
        else
        {
            now = (int)Singleton<Clock>.Instance.ClientSeconds;
        }
   
        if (type == 1)
        {
            opentime = ConfigConstantDataMgr.GetInt("chest_silver_open_time");
        }
        else
        {
            opentime = ConfigConstantDataMgr.GetInt("chest_gold_open_time");
        }
        // A timestamp of 0 means no chest is being unlocked.
        if (GameData.globalData.chestOpenTimeStamp == 0)
        {
            Utils.Find<UILabel>(opening_box.transform.parent, "time").gameObject.SetActive(false);
            btn_sure.transform.Find("price").gameObject.SetActive(false);
            btn_sure.transform.Find("unprice").gameObject.SetActive(false);
            btn_sure.transform.Find("lock").gameObject.SetActive(true);
            
            
        }
        else
        {
            if (now <= opentime + GameData.globalData.chestOpenTimeStamp)
            {
                Utils.Find<UILabel>(opening_box.transform.parent, "time").gameObject.SetActive(true);
                // Remaining seconds equal the duration minus the elapsed time. For example, a
                // duration of 3600 started 600 s ago leaves 3000.
                int left = opentime - (now - GameData.globalData.chestOpenTimeStamp);
                Utils.Find<UILabel>(opening_box.transform.parent, "time").text = Utils.FormatTime(left, Utils.FormatTimeFlags.All);
                btn_sure.transform.Find("price").gameObject.SetActive(true);
                btn_sure.transform.Find("unprice").gameObject.SetActive(false);
                btn_sure.transform.Find("lock").gameObject.SetActive(false);
                // Each started ten-minute block costs the configured rate. Example: rate 2, 3000 s
                // left gives 3000*2/600 = 10. With 3001 s left the result is 10.003, which rounds
                // up to 11. The 1.0f factor makes the division floating-point so Ceil can round
                // up.
                cost = (int)Mathf.Ceil(left * ConfigConstantDataMgr.GetInt("chest_convert_diamond_per_ten_minute") * 1.0f / (10*60));
                btn_sure.transform.Find("price/price").gameObject.GetComponent<UILabel>().text = "" + cost;

            }
            else
            {
                // Timer has run out, so the button shows the free-open state.
                Utils.Find<UILabel>(opening_box.transform.parent, "time").gameObject.SetActive(false);
                btn_sure.transform.Find("price").gameObject.SetActive(false);
                btn_sure.transform.Find("unprice").gameObject.SetActive(true);
                btn_sure.transform.Find("lock").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The first chest goes in the opening slot and the next three in box1 to box3; chests beyond
    /// the fourth are not shown. The tip shows only when there are no chests. The opening box's
    /// position tween runs only once an unlock has started.
    /// </summary>
    private void Refresh()
    {
        Utils.Find<UILabel>(opening_box.transform.parent, "time").gameObject.SetActive(false);
        List<ChestData> lists = GameData.GetAllChest();
        opening_box.SetActive(lists.Count > 0);
        btn_sure.SetActive(lists.Count > 0);
        box1.SetActive(lists.Count > 1);
        box2.SetActive(lists.Count > 2);
        box3.SetActive(lists.Count > 3);
        tip.SetActive(lists.Count <= 0);
        opening_box.transform.localRotation = Quaternion.identity;
        opening_box.GetComponent<TweenPosition>().enabled = !(GameData.globalData.chestOpenTimeStamp == 0);

        // Each sprite is looked up through the chest config's type in the item config.
        if (opening_box.activeSelf)
        {
            opening_box.GetComponent<UISprite>().spriteName = ConfigItemDataMgr.Get( ConfigChestDataMgr.Get(lists[0].id).type).icon;
        }
        if (box1.activeSelf)
        {
            box1.GetComponent<UISprite>().spriteName = ConfigItemDataMgr.Get(ConfigChestDataMgr.Get(lists[1].id).type).icon;
        }
        if (box2.activeSelf)
        {
            box2.GetComponent<UISprite>().spriteName = ConfigItemDataMgr.Get(ConfigChestDataMgr.Get(lists[2].id).type).icon;
        }
        if (box3.activeSelf)
        {
            box3.GetComponent<UISprite>().spriteName = ConfigItemDataMgr.Get(ConfigChestDataMgr.Get(lists[3].id).type).icon;
        }

        // Runs HeartBeat at once so the labels and cost are correct without waiting for the
        // one-second throttle.
        HeartBeat();
    }



    public void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }

    /// <summary>
    /// Three outcomes for the first chest: start its timer, pay diamonds to skip the rest of the
    /// wait, or open it for free after the wait.
    /// </summary>
    public void OnClickSure(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        List<ChestData> lists = GameData.GetAllChest();
        if (lists.Count <= 0)
        {
            return;
        }
      
        // The first press only starts the timer. It tries to sync server time first so the
        // timestamp can use server seconds.
        if (GameData.globalData.chestOpenTimeStamp == 0)
        {
            if(!Singleton<Clock>.Instance.IsTimeSynchronized())
            {
                Singleton<Clock>.Instance.SyncServerTime();
            }
            if (Singleton<Clock>.Instance.IsTimeSynchronized())
            {
                GameData.globalData.chestOpenTimeStamp = (int)Singleton<Clock>.Instance.seconds;
            }
            else
            {
                GameData.globalData.chestOpenTimeStamp = (int)Singleton<Clock>.Instance.ClientSeconds;
            }
            Refresh();
            return;
        }

        int now = 0;
        if (Singleton<Clock>.Instance.IsTimeSynchronized())
        {
            now = (int)Singleton<Clock>.Instance.seconds;
        }
        else
        {
            now = (int)Singleton<Clock>.Instance.ClientSeconds;
        }
        int type = lists[0].id / 1000;
        int opentime = (1 == type) ? ConfigConstantDataMgr.GetInt("chest_silver_open_time") :
            ConfigConstantDataMgr.GetInt("chest_gold_open_time");
        
        // Still inside the wait window. Without enough diamonds, the button offers the diamond
        // shop; otherwise it asks to confirm the cost.
        if (now <= opentime + GameData.globalData.chestOpenTimeStamp)
        {
            if (GameData.diamond < cost)
            {
                ConfigTipsData data = ConfigTipsDataMgr.Get(10013);
                MessageBox.Open(data.caption, data.content.Replace("\\n", "\n"), MessageBox.Mode.OkCancel, (arr) =>
                    {
                        SingletonWindow<ShopWindow>.Instance.OpenByType(ConfigPurchaseDataMgr.PurchaseType.Diamond, null, false);
                    }, null);
            }
            else
            {
                ConfigTipsData data = ConfigTipsDataMgr.Get(10068);
                MessageBox.Open(data.caption, string.Format(data.content, cost).Replace("\\n", "\n"),
                    ConfigMultilingualDataMgr.Get(22).value, ConfigMultilingualDataMgr.Get(23).value, MessageBox.Mode.Ok, (o) =>
                    {
                        // The balance is checked again inside the callback because it can change
                        // between showing the dialog and pressing OK.
                        if (GameData.diamond >= cost)
                        {
                            GameData.diamond -= cost;

                            GameData.TaskAddSpendDiamond(cost);

                            // The chest type is passed as the box style. The chest is removed
                            // after its rewards are handed over, and Refresh moves the next chest
                            // into the opening slot.
                            SingletonWindow<BoxOpenWindow>.Instance.Open(ConfigChestDataMgr.Get(GameData.GetAllChest()[0].id).GetRewardList(), false, type);
                            GameData.RemoveChest();
                            Refresh();
                        }
                    }, null, () =>
                    {
                    });
            }
        }
        else
        {
            // Wait has elapsed, so the chest opens without charge.
            SingletonWindow<BoxOpenWindow>.Instance.Open(ConfigChestDataMgr.Get(GameData.GetAllChest()[0].id).GetRewardList(), false, type);
            GameData.RemoveChest();
            Refresh();
        }

       
    }
}
