/*
 * Grants a fixed 20-diamond reward for watching a video ad. Clicking watch tags PluginResponse's
 * pending reward as the free-diamond kind, then asks PluginRequest to show the ad. The success and
 * failure entry points both refresh the watch button, which is shown only while GameData allows
 * another free ad.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Free diamonds for watching a video, while the day's ads allow (PluginResponse counts each
/// watched one).
/// </summary>
public class AdWindow : SingletonWindow<AdWindow>
{
    public const int AdFreeDiamond = 20;

    private GameObject m_btnWatch;

    public AdWindow()
        : base(WindowDef.LayerType.Panel3)
    {
    }

    public override string Bundle { get { return "AdWindow"; } }

    public void RewardForFreeDiamond()
    {
        List<ItemData> reward = new List<ItemData>();
        reward.Add(new ItemData(1, AdFreeDiamond));
        GameData.AddItem(reward);
        // The reward list is added to the player's items first, then shown in RewardWindow.
        SingletonWindow<RewardWindow>.Instance.Open(reward, ConfigMultilingualDataMgr.Get(22).value);
        Reflesh();
    }

    public void RewardForFreeDiamondFail()
    {
        Reflesh();
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_btnWatch = Find("AnchorCenter/btn_watch");
        Register(m_btnWatch).onClick = OnClickWatch;
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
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
        // Hides the button once the allowance is used up, so it is re-checked after every result
        // and on each activation.
        m_btnWatch.SetActive(GameData.globalData.CanAdForDiamondFree());
    }

    private void OnClickWatch(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        // The reward type is set before the request, so the later response grants diamonds and not
        // some other reward.
        PluginResponse.Instance.curAdRewardType = PluginResponse.AdRewardType.Type_FreeDiamond;
        PluginRequest.Instance.OnShowReward();
    }

    private void OnClickClose(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Close();
    }
}
