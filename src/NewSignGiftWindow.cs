/*
 * Shows and grants the sign-in gift for the current day of a seven-day cycle, read from the
 * sign_rewards constant as id and amount pairs. Login_Reward_Day counts claims and
 * Login_Reward_TimeStamp records the last one. The get button shows only when GameMgr.DiffDay
 * reports a later day than that stamp.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily sign-in gift: day n of each run of seven gives the n-th pair id|num of sign_rewards (a
/// hero id gives that hero); one gift a day.
/// </summary>
public class NewSignGiftWindow : SingletonWindow<NewSignGiftWindow>
{
    public NewSignGiftWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "NewSignGiftWindow"; } }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
        Register("AnchorCenter/btn_get").onClick = OnClickGet;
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
        // For example, with Login_Reward_Day 9 the day index is 2, the label reads 3, and the pair
        // is rewards[4] and rewards[5].
        int day = GameData.signData.Login_Reward_Day % 7;
        List<int> rewards = ConfigConstantDataMgr.GetInts("sign_rewards");
        ConfigItemData item = ConfigItemDataMgr.Get(rewards[day * 2]);
        SetUILabel("AnchorCenter/lb_day", (day + 1).ToString());
        // An id with no item entry is looked up as a hero for its name.
        SetUILabel("AnchorCenter/lb_reward", string.Format("{0} x{1}", item != null ? item.name : ConfigPlayerDataMgr.Get(rewards[day * 2]).name, rewards[day * 2 + 1]));
        Find("AnchorCenter/btn_get").SetActive(GameMgr.DiffDay(GameData.signData.Login_Reward_TimeStamp) > 0);
    }

    private void OnClickGet(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // The day is read before the counter is incremented, so the gift granted is the one that
        // was shown.
        int day = GameData.signData.Login_Reward_Day % 7;
        List<int> rewards = ConfigConstantDataMgr.GetInts("sign_rewards");
        GameData.signData.Login_Reward_Day++;
        GameData.signData.Login_Reward_TimeStamp = (int)Clock.Instance.seconds;
        // The refresh runs before the grant, so the get button is already hidden when the reward
        // or hero result appears.
        Reflesh();
        SingletonWindow<MainWindow>.Instance.btns_tl.Reflesh();
        // A hero gift goes to SucceedCreatePlayer and skips the reward window; its amount is not
        // used.
        if (ConfigPlayerDataMgr.IsHero(rewards[day * 2]))
        {
            GameData.SucceedCreatePlayer(rewards[day * 2]);
            return;
        }
        List<ItemData> items = new List<ItemData> { new ItemData(rewards[day * 2], rewards[day * 2 + 1]) };
        GameData.AddItem(items);
        SingletonWindow<RewardWindow>.Instance.Open(items, ConfigMultilingualDataMgr.Get(22).value);
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }
}
