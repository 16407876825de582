using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shared dialog: caption, content and the buttons of its mode. A tap on OK, cancel or the
/// close cross closes the box, then runs that button's callback (so a callback may open the next
/// box); cancel without a callback of its own runs the close callback. The ads button plays the
/// free-stamina video and leaves the box open until the reward (RewardForFreeTili) comes.
/// </summary>
public class MessageBox : SingletonWindow<MessageBox>
{
    public enum Mode
    {
        Ok,
        OkCancel,
        OkCancelAds,
        OkCancelMiddle,
    }

    public const int AdFreeTili = 10;

    private static readonly Array NoArgs = new object[0];

    private UILabel m_caption;
    private UILabel m_content;
    private UILabel m_okText;
    private UILabel m_cancelText;
    private GameObject m_btnCancel;
    private GameObject m_btnAds;
    private Action<Array> m_onOk;
    private Action<Array> m_onCancel;
    private Action m_onClose;

    public MessageBox()
        : base(WindowDef.LayerType.Message1)
    {
    }

    public override string Bundle { get { return "MessageBox"; } }

    public static void Open(string caption, string content, Mode mode)
    {
        Open(caption, content, null, null, mode, null, null, null);
    }

    public static void Open(string caption, string content, Mode mode, Action<Array> onOk)
    {
        Open(caption, content, null, null, mode, onOk, null, null);
    }

    public static void Open(string caption, string content, Mode mode, Action<Array> onOk, Action<Array> onCancel)
    {
        Open(caption, content, null, null, mode, onOk, onCancel, null);
    }

    public static void Open(string caption, string content, Mode mode, Action<Array> onOk, Action<Array> onCancel, Action onClose)
    {
        Open(caption, content, null, null, mode, onOk, onCancel, onClose);
    }

    public static void Open(string caption, string content, string okText, string cancelText, Mode mode, Action<Array> onOk)
    {
        Open(caption, content, okText, cancelText, mode, onOk, null, null);
    }

    /// <summary>
    /// A null button text keeps the default (multilingual 19 and 20). A box already shown is
    /// replaced, with its callbacks.
    /// </summary>
    public static void Open(string caption, string content, string okText, string cancelText, Mode mode,
        Action<Array> onOk, Action<Array> onCancel, Action onClose)
    {
        MessageBox box = Instance;
        box.m_caption.text = caption;
        box.m_content.text = content;
        box.m_okText.text = okText ?? ConfigMultilingualDataMgr.Get(19).value;
        box.m_cancelText.text = cancelText ?? ConfigMultilingualDataMgr.Get(20).value;
        box.m_btnCancel.SetActive(mode != Mode.Ok);
        box.m_btnAds.SetActive(mode == Mode.OkCancelAds);
        box.m_onOk = onOk;
        box.m_onCancel = onCancel;
        box.m_onClose = onClose;
        box.Open();
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_caption = Find<UILabel>("AnchorCenter/lb_caption");
        m_content = Find<UILabel>("AnchorCenter/lb_content");
        m_okText = Find<UILabel>("AnchorCenter/btn_ok/Label");
        m_cancelText = Find<UILabel>("AnchorCenter/btn_cancel/Label");
        m_btnCancel = Find("AnchorCenter/btn_cancel");
        m_btnAds = Find("AnchorCenter/btn_ads");
        Register("AnchorCenter/btn_ok").onClick = OnClickOk;
        Register(m_btnCancel).onClick = OnClickCancel;
        Register(m_btnAds).onClick = OnClickAds;
        Register("AnchorCenter/btn_close").onClick = OnClickClose;
    }

    /// <summary>
    /// The free-stamina video was watched (PluginResponse has already counted the day's use):
    /// grants the stamina, shows it and closes the box without running a callback.
    /// </summary>
    public void RewardForFreeTili()
    {
        Close();
        GameData.AddItem(3, AdFreeTili);
        List<ItemData> reward = new List<ItemData>();
        reward.Add(new ItemData(3, AdFreeTili));
        SingletonWindow<RewardWindow>.Instance.Open(reward, ConfigMultilingualDataMgr.Get(22).value);
    }

    private void OnClickOk(GameObject go)
    {
        Action<Array> cb = m_onOk;
        CloseByButton();
        if (cb != null)
            cb(NoArgs);
    }

    private void OnClickCancel(GameObject go)
    {
        Action<Array> cb = m_onCancel;
        Action close = m_onClose;
        CloseByButton();
        if (cb != null)
            cb(NoArgs);
        else if (close != null)
            close();
    }

    private void OnClickClose(GameObject go)
    {
        Action cb = m_onClose;
        CloseByButton();
        if (cb != null)
            cb();
    }

    private void OnClickAds(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        PluginResponse.Instance.curAdRewardType = PluginResponse.AdRewardType.Type_FreeTili;
        PluginRequest.Instance.OnShowReward();
    }

    private void CloseByButton()
    {
        AudioManager.PlayBtnClickSnd();
        m_onOk = null;
        m_onCancel = null;
        m_onClose = null;
        Close();
    }
}
