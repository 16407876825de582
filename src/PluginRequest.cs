using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

public class PluginRequest : MonoBehaviour
{
    private static PluginRequest _instance = null;
    /// <summary>
    /// 唯一实例
    /// </summary>
    public static PluginRequest Instance
    {
        get
        {
            return _instance;
        }
    }

    public static bool KupaoPauseState;
    public static bool CanGetReward = false;

    public static bool isLoading;
    public static bool isNeedLoadRewardAd;
   public static bool isNeedLoadInterstitialAd;
    private int loadInterstitialAdErrorTimes;
    private int loadRewardAdErrorTimes;

    private int lanmei_ads_sort ;
    private bool lanmei_ads_show_flag;//视频广告是否展示

    [DllImport("__Internal")]
    private static extern void _requestProductData(string app_product_id, int id, string orderId);

    [DllImport("__Internal")]
    private static extern void _init();

    [DllImport("__Internal")]
    private static extern void _destory();

    [DllImport("__Internal")]
    private static extern void _restoreProductData();
 
    private int ads_interval_time = 120;

    void Awake()
    {
        _instance = this;
        ConfigGiftDefaultDataMgr.InitConfig();
      
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("GetOwnChannelId");
                }
            }
       
    }

    void OnDestory()
    {
        Logger.Debug("haha OnDestory");
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="m_cpd"></param>
    public void Purchase(ConfigPurchaseData m_cpd, string orderId)
    {
        Logger.Debug("m_cpd.id = " + m_cpd.id + " name = " + m_cpd.name + " price = " + m_cpd.price /100);

        if (!GameDef.IsRelease)
        {
            PluginResponse.Instance.PurchaseSuc(m_cpd.id.ToString());
            return;
        }
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.CallStatic("onPurchase", m_cpd.app_product_id, m_cpd.price, m_cpd.name, m_cpd.desc, m_cpd.id);
                }
            }


    }

    public void OnRestorePurchase()
    {
        #if UNITY_IOS
        _restoreProductData();
        #endif
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void ExitGame()
    {
        SumbitPlayerInfo(SystemInfo.deviceUniqueIdentifier, GameData.globalData.name,GameData.GetPlayerLevel(GameData.globalData.heroId1), 3);
        Logger.Debug("ExitGame");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ExitGame");
            }
        }
    }

    public void ShowMoreGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowGameCenter");
            }
        }
    }

    public void Login()
    {
        Logger.Debug("玩家登入");

        DCLogin();
        SumbitPlayerInfo(SystemInfo.deviceUniqueIdentifier, GameData.globalData.name, GameData.GetPlayerLevel(GameData.globalData.heroId1), 1);

        if (GameData.globalData.IntoMainPanelTimes <= 1)
        {
            AdsConfig();
            InitAds();
        }
      
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Login");
                }
            }
    }

    public void LoginQQ()
    {
        Logger.Debug("玩家登入QQ");

        SumbitPlayerInfo(SystemInfo.deviceUniqueIdentifier, GameData.globalData.name, GameData.GetPlayerLevel(GameData.globalData.heroId1), 1);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("LoginQQ");
                }

            }
    }

    public void LoginWeiXin()
    {
        Logger.Debug("玩家登入WeiXin");
        SumbitPlayerInfo(SystemInfo.deviceUniqueIdentifier, GameData.globalData.name, GameData.GetPlayerLevel(GameData.globalData.heroId1), 1);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("LoginWeiXin");
                }
            }
    }

    public void SumbitPlayerInfo(string roleId, string roleName, int level, int type)
    {
        Logger.Debug("玩家数据提交");

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.CallStatic("SumbitPlayerInfo", roleId, roleName, level, type);
                }
            }

           
    }

    public void OnGamePause()
    {
        Instance.OnEvent("请求展示插页广告");
    }

    public void SumbitExchangeCode(string code,string imei)
    {
        Logger.Debug("玩家提交兑换码 " +code);
        ExchangePktReq exchangePktReq = new ExchangePktReq();
        exchangePktReq.code = code;
        exchangePktReq.appId = "YOUR_APP_ID";
        exchangePktReq.imei = imei;
        exchangePktReq.sign = ExchangeWindow.MD5(exchangePktReq.code, exchangePktReq.appId,exchangePktReq.imei);
        Logger.Debug("imei = " + exchangePktReq.imei);
        Singleton<HttpSession>.Instance.SendPost(exchangePktReq);



    }

    /// <summary>
    /// 展示banner广告
    /// </summary>
    public void OnShowBanner() {
       


    }

    /// <summary>
    /// 显示激励视频广告
    /// </summary>
    public void OnShowReward()
    {
        if (PluginResponse.Instance.curAdRewardType == PluginResponse.AdRewardType.Type_FreeRevive) {
            Instance.OnEvent("免费复活节点请求展示视频广告");
        }
        else if (PluginResponse.Instance.curAdRewardType == PluginResponse.AdRewardType.Type_DoubleGold) {
            Instance.OnEvent("双倍节点请求展示视频广告");
        }
        else if (PluginResponse.Instance.curAdRewardType == PluginResponse.AdRewardType.Type_FreeBox) {
            Instance.OnEvent("免费宝箱节点请求展示视频广告");
        }
        else if (PluginResponse.Instance.curAdRewardType == PluginResponse.AdRewardType.Type_FreeDiamond) {
            Instance.OnEvent("免费钻石节点请求展示视频广告");
        }
        else if (PluginResponse.Instance.curAdRewardType == PluginResponse.AdRewardType.Type_FreeTili) {
            Instance.OnEvent("免费体力节点请求展示视频广告");
        }


   
        ShowRewardAds();
        

    }

    public void OnRestorePurchaseSuc()
    {
        ConfigConstantData configData = ConfigConstantDataMgr.Get("restore_purchase_ids");
        PluginResponse.Instance.RestorePurchaseSuc(configData.value);
    }

    /// <summary>
    /// 激励视频广告回调接口
    /// </summary>
    public void OnFreeRevive()
    {
        //界面复活
        Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().ReviveContinuePlay();
    }

    /// <summary>
    /// TD关卡开始
    /// </summary>
    /// <param name="levelId"></param>
    public void BeginLevel(string levelId)
    {
        Logger.Debug("关卡 " + levelId + " 开始");
        if (GameDef.IsRelease)
            DCLevels.begin(levelId);
    }

    /// <summary>
    /// TD关卡完成
    /// </summary>
    /// <param name="levelId"></param>
    public void CompleteLevel(string levelId)
    {
        Logger.Debug("关卡 " + levelId + " 完成");
        if (GameDef.IsRelease)
            DCLevels.complete(levelId);
    }

    /// <summary>
    /// TD关卡失败
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="reason"></param>
    public void FailLevel(string levelId, string reason)
    {
        Logger.Debug("关卡 " + levelId + " 失败原因： " + reason);
        if (GameDef.IsRelease)
            DCLevels.fail(levelId, reason);
    }


    /// <summary>
    /// TD关卡取消
    /// </summary>
    /// <param name="levelId"></param>
    public void CancelLevel(string levelId)
    {
        Logger.Debug("关卡 " + levelId + " 取消");
        if (GameDef.IsRelease)
            DCEvent.onEvent("玩家退出", "关卡id：" + levelId);
    }

    /// <summary>
    /// TD任务开始
    /// </summary>
    /// <param name="taskId"></param>
    /// <param name="type"></param>
    public void BeginTask(string taskId, DCTaskType type = DCTaskType.DC_Daily)
    {
        if (GameDef.IsRelease)
            DCTask.begin(taskId, type);
    }


    /// <summary>
    /// TD任务完成
    /// </summary>
    /// <param name="taskId"></param>
    public void CompleteTask(string taskId)
    {
        if (GameDef.IsRelease)
            DCTask.complete(taskId);
    }

    /// <summary>
    /// TD任务失败
    /// </summary>
    /// <param name="taskId"></param>
    /// <param name="reason"></param>
    public void FailTask(string taskId, string reason)
    {
        if (GameDef.IsRelease)
            DCTask.fail(taskId, reason);
    }


    /// <summary>
    /// TD物品购买:当玩家在游戏内以任何方式开通或解锁道具等物品时，调用此接口对相关的操作进行统计，包括虚拟货币消费、时效性包开通/续费、数值解锁等
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="itemType"></param>
    /// <param name="itemCnt"></param>
    /// <param name="vituralCurrency"></param>
    /// <param name="currencyType"></param>
    /// <param name="consumePoint"></param>
    public void BuyItem(string itemId, string itemType, int itemCnt, int vituralCurrency, string currencyType, string consumePoint)
    {
        Logger.Debug("物品购买: id = " + itemId + " name = " + itemType + " 数量 = " + itemCnt + " 消耗虚拟币数量 = " +vituralCurrency + " 消耗虚拟币类型 = " +currencyType + " 途径 = " + consumePoint);
        if(GameDef.IsRelease)
        DCItem.buy(itemId, itemType, itemCnt, vituralCurrency, currencyType, consumePoint);

    }

    /// <summary>
    /// TD物品获得:当玩家通过任何渠道获得道具等物品时，调用此接口对相关的操作进行统计，例如获得、赠予等。由支付系统直接赠予的虚拟币，不由此接口统计，其赠予记录由TDGA后台从计费系统自动读取。
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="itemType"></param>
    /// <param name="itemCnt"></param>
    /// <param name="reason"></param>
    public void GetItem(string itemId, string itemType, int itemCnt, string reason)
    {
        Logger.Debug("物品获得: id = " + itemId + " name = " + itemType + " 数量 = " + itemCnt + " 途径 = " + reason);
        if (GameDef.IsRelease)
        {
            DCItem.get(itemId, itemType, itemCnt, reason);
        }

    }

    /// <summary>
    /// TD物品消耗:当玩家在游戏内消耗或过期失效道具等物品时，调用此接口对相关的操作进行统计
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="itemType"></param>
    /// <param name="itemCnt"></param>
    /// <param name="reason"></param>
    public void ConsumeItem(string itemId, string itemType, int itemCnt, string reason)
    {
        Logger.Debug("物品消耗: id = " + itemId + " name = " + itemType + " 数量 = " + itemCnt + " 途径 = " + reason);
        if (GameDef.IsRelease)
        {
            DCItem.consume(itemId, itemType, itemCnt, reason);
        }
    }

    /// <summary>
    /// TD虚拟货币
    /// </summary>
    /// <param name="orderId"></param>
    /// <param name="iapId"></param>
    /// <param name="currencyAmount"></param>
    public void paymentSuccess(string orderId, string iapId, double currencyAmount)
    {
        Logger.Debug("付费统计: 订单号 = " + orderId+" 计费点id = "+iapId +" 价格: "+currencyAmount);
        if (GameDef.IsRelease)
        {
            DCVirtualCurrency.paymentSuccess(orderId, iapId, currencyAmount, "CNY", "短代支付");
        }
    }
    /// <summary>
    /// TD游戏币统计
    /// </summary>
    /// <param name="coinNum"></param>
    /// <param name="coinType"></param>
    public void SetCoinNum(long coinNum, string coinType)
    {
        if (GameDef.IsRelease)
            DCCoin.setCoinNum(coinNum, coinType);

    }

    /// <summary>
    /// TD游戏币增加
    /// </summary>
    /// <param name="reason"></param>
    /// <param name="coinType"></param>
    /// <param name="gain"></param>
    /// <param name="left"></param>
    public void GainCoin(string reason, string coinType, long gain, long left)
    {
        if (GameDef.IsRelease)
            DCCoin.gain(reason, coinType, gain, left);
    }

    /// <summary>
    /// TD游戏币消耗
    /// </summary>
    /// <param name="reason"></param>
    /// <param name="coinType"></param>
    /// <param name="lost"></param>
    /// <param name="left"></param>
    public void LostCoin(string reason, string coinType, long lost, long left)
    {
        if (GameDef.IsRelease)
            DCCoin.lost(reason, coinType, lost, left);
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    /// <param name="eventId"></param>
    public void OnEvent(string eventId)
    {
        Logger.Debug("自定义事件 " + eventId);
        if (GameDef.IsRelease)
            DCEvent.onEvent(eventId);
    }

    /// <summary>
    ///  自定义事件
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="label"></param>
    public void OnEvent(string eventId, string label)
    {
        Logger.Debug("自定义事件 " + eventId +" label == "+ label);
        if (GameDef.IsRelease)
            DCEvent.onEvent(eventId, label);
    }

    public void DCLogin()
    {
        //TD账户
        if (GameDef.IsRelease)
            DCAccount.login(SystemInfo.deviceUniqueIdentifier);
    }
    // Use this for initialization
    void Start()
    {
    }

    #region 蓝莓广告

    /// <summary>
    /// 播放蓝莓视频广告
    /// </summary>
    public void ShowRewardLanMei()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (HasLanMeiAds())
                {
                    jo.Call("OnShowReward");
                }

            }
        }
    }

    /// <summary>
    /// 预加载蓝莓视频广告
    /// </summary>
    public void InitLMAds()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("InitLMAds");
            }
        }
    }



    /// <summary>
    /// 广告是否加载
    /// </summary>
    /// <returns></returns>
    public bool IsAdsReady()
    {
        Debug.Log("蓝莓视频广告 是否准备好 " + (lanmei_ads_show_flag && HasLanMeiAds()));
        Debug.Log("最终是否有广告 " + ((lanmei_ads_show_flag && HasLanMeiAds())));
        return ( HasLanMeiAds()) && lanmei_ads_show_flag ;
    }

    public bool HasLanMeiAds()
    {
        bool isReady = false;

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                isReady = jo.Call<bool>("isRewardedVideoReady");
            }
        }
        return isReady;
    }

    /// <summary>
    /// 广告配置
    /// </summary>
    public void AdsConfig()
    {
        string config = DCConfigParams.getParameterString("ads_value", "A0");
        Debug.Log("config = " + config);
        string[] splits = config.Split('#');
        for (int i = 0; i < splits.Length; i++)
        {
            string firstChar = splits[i].Substring(0,1);
            string rest = splits[i].Substring(1,splits[i].Length-1);
            Logger.Debug("firstChar " + firstChar);
            switch (firstChar)
            {
                case "A":
                    lanmei_ads_sort = int.Parse(rest);
                   lanmei_ads_show_flag = lanmei_ads_sort == 0 ? false : true;
                    break;
            }
        }


    }


    public int GetMax()
    {
        int[] sorts = { lanmei_ads_sort };
        int max = sorts[0];
        for (int i = 1; i < sorts.Length; i++)
        {
            if (sorts[i] > max)
                max = sorts[i];
        }
        return max;
    }


    public void InitAds()
    {
        int finalAdsType = GetMax();//融合广告是否展示
        if (finalAdsType == lanmei_ads_sort && lanmei_ads_show_flag == true)
        {
            //加载蓝莓视频广告
            InitLMAds();
        }
    }

    private IEnumerator InitRewardAdAgain()
    {
        yield return new WaitForSeconds(ads_interval_time);
        if (lanmei_ads_show_flag == false && IsAdsReady() == false)
        {
            AdsConfig();
            InitAds();
        }
    }

    /// <summary>
    /// 播放逻辑放在这个类里来处理
    /// </summary>
    public void ShowRewardAds()
    {
        int finalAdsType = GetMax();
        Debug.Log("视频广告标识 lanmei : " + lanmei_ads_show_flag);
        if (finalAdsType == lanmei_ads_sort)
        {
            if (HasLanMeiAds() && lanmei_ads_show_flag == true)
            {
                Debug.Log("播放lanmei");
                ShowRewardLanMei();
            }

        }
    }

    #endregion
    #region 分享接口

    public void OnQQShare(string text, string comment, string Url)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("OnQQShare", text, comment, Url);
            }
        }
    }

    public void OnQQzoneShare(string text, string comment, string Url)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("OnQQzoneShare", text, comment, Url);
            }
        }
    }

    public void OnWechatShare(string text, string comment, string Url)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("OnWechatShare", text, comment, Url);
            }
        }
    }

    public void OnWechatMoments(string text, string comment, string Url)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("OnWechatMoments", text, comment, Url);
            }
        }
    }

    #endregion
}
