/*
 * Shows player models one at a time. Open queues an id, and activation runs Reflesh, which closes
 * competing windows, shows the model for the head id under the born camera and starts PlayHulu;
 * PlayHulu sets done when it finishes. Each accepted close click drops the head of playerIds. It
 * then shows the next id or, once the queue is empty, runs Close, which reopens the main windows
 * plus the map or hero card window recorded in the static mapOpen and heroOpen flags. Share
 * buttons freeze time, save a screenshot PNG after the frame renders, restore the UI and call a
 * PluginRequest share method; RewardForShareSuc grants the configured share reward.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class BornWindow : SingletonWindow<BornWindow>
{
    /// <summary>
    /// Label inside the share overlay that shows the random tip picked by a share button.
    /// </summary>
    private UILabel lb_tips;
    private GameObject lb_share;
    private GameObject Mask;
    private GameObject share;
    private GameObject bg;
    /// <summary>
    /// Multilingual config id chosen by a share button; the capture coroutine reads it again for
    /// the share text, so it must be set before that coroutine starts.
    /// </summary>
    private int curTipId;

    /// <summary>
    /// Queue of ids to show; Reflesh shows element 0 and OnClickClose removes it.
    /// </summary>
    private List<int> playerIds = new List<int>();//当前传进来的所有玩家
    /// <summary>
    /// Receives each id as OnClickClose moves past it and is emptied on every Open.
    /// </summary>
    private List<int> shownPlayerIds = new List<int>();//已展示的玩家
    /// <summary>
    /// Copy of the head id taken in Reflesh, so Close can still open the hero card window for that
    /// player after playerIds has been emptied.
    /// </summary>
    private int m_playerId;//当前正在展示的玩家

    public BornWindow()
        : base(WindowDef.LayerType.Panel2)
    {
    }

    public override string Bundle
    {
        get
        {
            return "BornWindow";
        }
    }
    /// <summary>
    /// Instance handed back by ShowSinglePlayer; it is hidden before the next player loads and
    /// again on Close.
    /// </summary>
    GameObject model;
    /// <summary>
    /// Set when Reflesh closed an open MapWindow; Close reopens the map when it is true.
    /// </summary>
    public static bool mapOpen;
    /// <summary>
    /// False from Reflesh until PlayHulu finishes; OnClickClose ignores clicks meanwhile.
    /// </summary>
    bool done;
    /// <summary>
    /// Effect instance created by PlayHulu and replayed for later players; hasLevelEff is set as
    /// soon as its load starts.
    /// </summary>
    GameObject levelEff;
    bool hasLevelEff;
    GameObject levelEff2;
    bool hasLevelEff2;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            AudioManager.PlayAudio(7);
            // Cleared on each activation but not in Reflesh, so later Reflesh calls for queued
            // players, which find MapWindow already closed, keep what the first call recorded.
            mapOpen = false;
            heroOpen = false;
            Reflesh();
        }
    }

    public void Open(int playerId)
    {
        // The id joins the end of the queue, so any ids still pending are shown before it.
        playerIds.Add(playerId);
        AudioManager.PlayHeroChange(playerId);
        shownPlayerIds.Clear();
        base.Open();
    }

    public void Reflesh()
    {
        // Hides the previous player's model before ShowSinglePlayer supplies the next one.
        if (model != null)
        {
            model.SetActive(false);
        }

        SingletonWindow<MainFrameTopWindow>.Instance.Close();
        // MapWindow takes precedence: HeroCardWindow is checked, and heroOpen set, only when the
        // map is not open.
        if (SingletonWindow<MapWindow>.Instance != null && SingletonWindow<MapWindow>.Instance.IsOpened)
        {
            mapOpen = true;
            SingletonWindow<MapWindow>.Instance.Close();
            SingletonWindow<MainWindow>.Instance.Close();
        }
        else if (SingletonWindow<HeroCardWindow>.Instance != null && SingletonWindow<HeroCardWindow>.Instance.IsOpened)
        {
            heroOpen = true;
            SingletonWindow<HeroCardWindow>.Instance.Close();
        }

        if (SingletonWindow<NewSignGiftWindow>.Instance != null && SingletonWindow<NewSignGiftWindow>.Instance.IsOpened)
        {
            SingletonWindow<NewSignGiftWindow>.Instance.Close();
        }

        if (SingletonWindow<GiftBagWindow>.Instance.IsOpened)
        {
            SingletonWindow<GiftBagWindow>.Instance.Close();
        }

        if (SingletonWindow<PurchaseWindow>.Instance.IsOpened)
        {
            SingletonWindow<PurchaseWindow>.Instance.Close();
        }

        if (SingletonWindow<HeroSetWindow>.Instance.IsOpened)
        {
            SingletonWindow<HeroSetWindow>.Instance.OnClose();
        }

        if (SingletonWindow<ExchangeWindow>.Instance != null && SingletonWindow<ExchangeWindow>.Instance.IsOpened)
        {
            SingletonWindow<ExchangeWindow>.Instance.Close();
        }

        // Locks the close button until PlayHulu for this player sets done again.
        done = false;
        m_playerId = playerIds[0];
        // The callback runs once the model is ready, and PlayHulu starts only there, so done
        // cannot become true before the model exists.
        MainWindow_Player.ShowSinglePlayer(playerIds[0], (go) =>
        {
            model = go;
            go.SetActive(true);
            model.GetComponent<CityPlayer>().ShowShadow(false);
            StartCoroutine(PlayHulu());
        }, false);

        SingletonWindow<MainWindow>.Instance.Close();
        SingletonWindow<MainWindow>.Instance.SetCamera("born_camera");

        // Raises both role cameras above their main-screen depths and keeps Camera2 0.1 above
        // Camera (−1.4 against −1.5); Close sets them back to −3.0 and −2.8.
        Camera camera = GameObject.Find("roles").transform.Find("Camera").GetComponent<Camera>();
        camera.depth = -1.5f;
        camera = GameObject.Find("roles").transform.Find("Camera2").GetComponent<Camera>();
        camera.depth = -1.4f;

        // The share overlay stays hidden until a share button is pressed. lb_share appears only
        // while a share reward is still available, and the bg panel only when GameDef.IsHasShare.
        share.SetActive(false);

        lb_share.SetActive(GameData.globalData.CanOtherShareReward());
        bg.SetActive(GameDef.IsHasShare);
    }

    /// <summary>
    /// Assumes model was set by ShowSinglePlayer. If Close runs before that callback, model is null and
    /// this throws.
    /// </summary>
    public override void Close()
    {
        base.Close();
        model.SetActive(false);
        model.GetComponent<CityPlayer>().ShowShadow(true);

        SingletonWindow<MainFrameTopWindow>.Instance.Open();
        SingletonWindow<MainWindow>.Instance.Open();
        SingletonWindow<MainWindow>.Instance.SetCamera("main_camera");

        // The map is restored first. Otherwise the hero card window opens under hero_camera for
        // m_playerId, the last player shown; with neither flag set only the main windows return.
        if (mapOpen)
        {
            SingletonWindow<MapWindow>.Instance.Open();
        }
        else if (heroOpen)
        {
            MainWindow_Player.HideAllPlayer();
            SingletonWindow<MainWindow>.Instance.SetCamera("hero_camera");
            SingletonWindow<HeroCardWindow>.Instance.OpenDefault(m_playerId);
        }

        Camera camera = GameObject.Find("roles").transform.Find("Camera").GetComponent<Camera>();
        camera.depth = -3.0f;
        camera = GameObject.Find("roles").transform.Find("Camera2").GetComponent<Camera>();
        camera.depth = -2.8f;
    }

    protected override void OnStart()
    {
        base.OnStart();

        Mask = Find("AnchorCenter/Panel2/mask");
        // lb_share sits under this AnchorB/Panel object, so deactivating bg also hides the share
        // buttons and the reward hint.
        bg = Find("AnchorB/Panel/");

        share = Find("share");
        lb_tips = Find<UILabel>("share/AnchorBR/lb_tips");

        btn_close = Find("AnchorTR/btn_close");

        lb_share = Find("AnchorB/Panel/lb_share");

        Register(btn_close).onClick = OnClickClose;
        Register(Find("AnchorB/Panel/btn_shareQQ")).onClick = OnClickShareQQ;
        Register(Find("AnchorB/Panel/btn_shareWX")).onClick = OnClickShareWX;
        Register(Find("AnchorB/Panel/btn_shareQzone")).onClick = OnClickShareQzone;
        Register(Find("AnchorB/Panel/btn_friend")).onClick = OnClickShareWXFriend;
    }

    public void OnClickClose(GameObject go)
    {
        // Clicks during the PlayHulu sequence are dropped. With playerIds [5, 7], the first
        // accepted click leaves [7] and Reflesh shows 7; the next leaves [] and Close runs.
        if (!done)
            return;

        shownPlayerIds.Add(playerIds[0]);
        playerIds.RemoveAt(0);
        if (playerIds.Count <= 0)
            Close();
        else
            Reflesh();
    }

    GameObject btn_close;
    void OnClickShareQQ(GameObject go)
    {
        #region 分享与截图

        // The tip id comes from Utils.Rnd(98, 101); its text goes on the overlay now and into the
        // share message later. The bg panel and close button are hidden so the captured frame
        // shows the overlay and the posed model.
        curTipId = Utils.Rnd(98, 101);
        lb_tips.text = ConfigMultilingualDataMgr.Get(curTipId).value;
        share.SetActive(true);
        bg.SetActive(false);
        btn_close.SetActive(false);
        model.GetComponent<CityPlayer>().PlayStay(1);

        //设置分享的奖励
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_OtherShare;

        // Freezes scaled-time animation while the capture waits. WaitForEndOfFrame does not depend
        // on timeScale, so the coroutine still resumes and sets it back to 1.
        Time.timeScale = 0;
        StartCoroutine(QQUploadPNG());

        #endregion
    }

    void OnClickShareWX(GameObject go)
    {
        #region 分享与截图

        curTipId = Utils.Rnd(98, 101);
        lb_tips.text = ConfigMultilingualDataMgr.Get(curTipId).value;
        share.SetActive(true);
        bg.SetActive(false);
        btn_close.SetActive(false);
        model.GetComponent<CityPlayer>().PlayStay(1);

        //设置分享的奖励
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_OtherShare;

        Time.timeScale = 0;
        // Same steps as OnClickShareQQ; only the capture coroutine differs.
        StartCoroutine(WXUploadPNG());
        #endregion
    }

    void OnClickShareQzone(GameObject go)
    {
        #region 分享与截图

        curTipId = Utils.Rnd(98, 101);
        lb_tips.text = ConfigMultilingualDataMgr.Get(curTipId).value;
        share.SetActive(true);
        bg.SetActive(false);
        btn_close.SetActive(false);
        model.GetComponent<CityPlayer>().PlayStay(1);

        //设置分享的奖励
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_OtherShare;

        Time.timeScale = 0;
        // Same steps as OnClickShareQQ; only the capture coroutine differs.
        StartCoroutine(QzoneUploadPNG());
        #endregion
    }

    void OnClickShareWXFriend(GameObject go)
    {
        #region 分享与截图

        curTipId = Utils.Rnd(98, 101);
        lb_tips.text = ConfigMultilingualDataMgr.Get(curTipId).value;
        share.SetActive(true);
        bg.SetActive(false);
        btn_close.SetActive(false);
        model.GetComponent<CityPlayer>().PlayStay(1);

        //设置分享的奖励
        PluginResponse.Instance.curShareRewardType = PluginResponse.ShareRewardType.Type_OtherShare;

        Time.timeScale = 0;
        // Same steps as OnClickShareQQ; only the capture coroutine differs.
        StartCoroutine(WXMomentUploadPNG());
        #endregion
    }

    IEnumerator PlayHulu()
    {
        // Each effect is instantiated under Wnd on first use and replayed afterwards; the field
        // stays null until its prefab load completes.
        if (hasLevelEff && levelEff != null)
        {
            Utils.PlayEffect(levelEff, true);
        }
        else
        {
            hasLevelEff = true;
            Singleton<AssetMgr>.Instance.LoadEffect("role_juesegoumai_effect01", delegate(GameObject prefab)
            {
                levelEff = Utils.Instantiate(prefab, Wnd.transform, false);
                // Only the first effect is moved to world origin; the second keeps the position
                // Instantiate gave it.
                levelEff.transform.position = Vector3.zero;
                Utils.PlayEffect(levelEff, true);
            });
        }

        if (hasLevelEff2 && levelEff2 != null)
        {
            Utils.PlayEffect(levelEff2, true);
        }
        else
        {
            hasLevelEff2 = true;
            Singleton<AssetMgr>.Instance.LoadEffect("ui_goumaichenggong_effect001", delegate(GameObject prefab)
            {
                levelEff2 = Utils.Instantiate(prefab, Wnd.transform, false);
                Utils.PlayEffect(levelEff2, true);
            });
        }

        model.GetComponent<CityPlayer>().PlaySkill(false, false);
        // WaitForSeconds runs on scaled time, so this 1.0 s + 0.5 s sequence pauses while a share
        // capture holds Time.timeScale at 0. done turns true 1.5 s of game time after the skill
        // starts.
        yield return new WaitForSeconds(1.0f);
        // An effect whose prefab has not loaded within the first second is still null here.
        if (levelEff != null) levelEff.SetActive(false);
        if (levelEff2 != null) levelEff2.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        done = true;
    }

    IEnumerator QQUploadPNG()
    {
        // Waits for the end of the frame so ReadPixels copies the fully rendered screen, including
        // the share overlay.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        // A full-screen RGB565 texture without mipmaps; it is destroyed right after PNG encoding.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB565, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        UnityEngine.Object.Destroy(tex);

        // Every share writes the same Screenshot.png, replacing the previous capture.
        string filename = Application.persistentDataPath + "/Screenshot.png";
        File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));

        // Undoes the overlay state set by the click handler and restarts the model's skill before
        // unfreezing time.
        share.SetActive(false);
        bg.SetActive(true);
        btn_close.SetActive(true);
        model.GetComponent<CityPlayer>().PlaySkill();

        Time.timeScale = 1;
        // The share text comes from multilingual ids 107, curTipId and 106.
        PluginRequest.Instance.OnQQShare(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(curTipId).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    IEnumerator WXUploadPNG()
    {
        // Same as QQUploadPNG up to the final call, which goes to OnWechatShare.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB565, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        UnityEngine.Object.Destroy(tex);

        string filename = Application.persistentDataPath + "/Screenshot.png";
        File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));

        share.SetActive(false);
        bg.SetActive(true);
        btn_close.SetActive(true);
        model.GetComponent<CityPlayer>().PlaySkill();

        Time.timeScale = 1;
        PluginRequest.Instance.OnWechatShare(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(curTipId).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    IEnumerator QzoneUploadPNG()
    {
        // Same as QQUploadPNG up to the final call, which goes to OnQQzoneShare.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB565, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        UnityEngine.Object.Destroy(tex);

        string filename = Application.persistentDataPath + "/Screenshot.png";
        File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));

        share.SetActive(false);
        bg.SetActive(true);
        btn_close.SetActive(true);
        model.GetComponent<CityPlayer>().PlaySkill();

        Time.timeScale = 1;
        PluginRequest.Instance.OnQQzoneShare(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(curTipId).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    IEnumerator WXMomentUploadPNG()
    {
        // Same as QQUploadPNG up to the final call, which goes to OnWechatMoments.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB565, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        UnityEngine.Object.Destroy(tex);

        string filename = Application.persistentDataPath + "/Screenshot.png";
        File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));

        share.SetActive(false);
        bg.SetActive(true);
        btn_close.SetActive(true);
        model.GetComponent<CityPlayer>().PlaySkill();

        Time.timeScale = 1;
        PluginRequest.Instance.OnWechatMoments(ConfigMultilingualDataMgr.Get(107).value, ConfigMultilingualDataMgr.Get(curTipId).value, ConfigMultilingualDataMgr.Get(106).value);
    }

    public void RewardForShareSuc()
    {
        // Grants only while a share reward remains; the constant share_reward holds the item
        // config id at index 0 and the count at index 1.
        if (GameData.globalData.CanOtherShareReward())
        {
            List<ItemData> reward = new List<ItemData>();
            ConfigItemData item = ConfigItemDataMgr.Get(ConfigConstantDataMgr.GetInts("share_reward")[0]);
            reward.Add(new ItemData(item.id, ConfigConstantDataMgr.GetInts("share_reward")[1]));
            GameData.AddItem(item.id, ConfigConstantDataMgr.GetInts("share_reward")[1]);
            SingletonWindow<RewardWindow>.Instance.Open(reward, ConfigMultilingualDataMgr.Get(17).value);

            //sdk统计分享
            PluginRequest.Instance.GetItem(item.id.ToString(), item.name, ConfigConstantDataMgr.GetInts("share_reward")[1], "分享奖励");
        }

        // Runs whether or not a reward was granted, then re-evaluates the hint label.
        GameData.globalData.RefleshOtherShareReward();
        lb_share.SetActive(GameData.globalData.CanOtherShareReward());
    }

    /// <summary>
    /// Set by Reflesh when it closed an open HeroCardWindow while the map was not open; Close then
    /// reopens that window.
    /// </summary>
    public static bool heroOpen = false;
}
