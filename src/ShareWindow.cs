/*
 * Grants the daily share reward along two paths, each with its own daily check and reset: the main
 * menu's share button and shares from other windows. Both read share_reward as [item id, count],
 * add the item themselves and only show it in RewardWindow.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu's share: the button shares through the phone's side; the first share of the
/// day grants the share reward.
/// </summary>
public class ShareWindow : SingletonWindow<ShareWindow>
{
    public ShareWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "ShareWindow"; } }

    public void RewardForShareSuc()
    {
        if (GameData.globalData.CanShareReward())
        {
            List<int> share = ConfigConstantDataMgr.GetInts("share_reward");
            List<ItemData> reward = new List<ItemData>();
            // The share_reward list needs at least two entries: the item id, then the count.
            reward.Add(new ItemData(share[0], share[1]));
            GameData.AddItem(reward);
            SingletonWindow<RewardWindow>.Instance.Open(reward, ConfigMultilingualDataMgr.Get(17).value);
            // Also reports the gained item to the plugin side under the share-reward label.
            PluginRequest.Instance.GetItem(share[0].ToString(), ConfigItemDataMgr.Get(share[0]).name, share[1], "分享奖励");
        }
        // Runs whether or not a reward was granted, and the window closes either way.
        GameData.globalData.RefleshShareReward();
        Close();
        MainWindow.RefleshBtnsTR();
    }

    /// <summary>
    /// A share from another window: the day's first grants share_reward ([item id, count]).
    /// </summary>
    public static void RewardForOtherShare()
    {
        if (GameData.globalData.CanOtherShareReward())
        {
            List<int> share = ConfigConstantDataMgr.GetInts("share_reward");
            GameData.AddItem(share[0], share[1]);
            SingletonWindow<RewardWindow>.Instance.Open(new List<ItemData> { new ItemData(share[0], share[1]) }, ConfigMultilingualDataMgr.Get(17).value);
        }
        // Runs even when CanOtherShareReward was false.
        GameData.globalData.RefleshOtherShareReward();
    }

    protected override void OnStart()
    {
        base.OnStart();
        Register("AnchorCenter/btn_share").onClick = OnClickShare;
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
    }

    private void OnClickShare(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // Marks the pending share as the main-menu share before the plugin call.
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_MainShare;
        PluginRequest.Instance.OnWechatMoments(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(100).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
