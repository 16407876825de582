/*
 * Checks how paid purchases, restores, rewarded videos, shares and daily offers change GameData,
 * driving the menus through the host and answering for the phone through PluginResponse. A
 * purchase click records an onPurchase call in PhoneActivity.Calls and shows an unpaid message.
 * Nothing is granted until the test calls PluginResponse.Instance.PurchaseSuc with the product id,
 * and the answer then reaches the window that started the purchase. Daily limits are checked by
 * using up the count and then moving a timestamp or the game clock by 86400 seconds, one day.
 */
using System.Linq;
using Android;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BillingAnswersUnpaidSoNothingIsGrantedUntilThePhoneSaysPaid()
    {
        GameHost host = Play.ToMain();
        host.Execute("click AnchorTC/stone/icon");
        int diamond = GameData.diamond;
        host.Execute("click 40060101");
        // The phone call carries the product key, 600, the item names and the shop id.
        Assert.Contains("onPurchase com.kupao.diamond60 600 60钻石 60钻石 40060101", PhoneActivity.Calls);
        Assert.Contains("\"支付未完成\"", host.Show());
        Assert.Equal(diamond, GameData.diamond);
        PluginResponse.Instance.PurchaseSuc("40060101");
        // Only the paid answer grants the 60 diamonds.
        Assert.Equal(diamond + 60, GameData.diamond);
        Assert.False(Play.Opened<MessageBox>());
        // The message box closes and the reward window opens.
        Assert.True(Play.Opened<RewardWindow>());
    }

    [Fact]
    public void APaidAnswerReachesTheWindowOfItsAction()
    {
        GameHost host = Play.ToMain();
        int gold = GameData.gold, diamond = GameData.diamond;
        host.Execute("click BTN-Gift");
        Assert.DoesNotContain("4006080", host.Show());
        // The gift window lists neither of these ids.
        Assert.DoesNotContain("40070407", host.Show());
        host.Execute("click 40060201");
        PluginResponse.Instance.PurchaseSuc("40060201");
        // The gift purchase grants 5000 gold.
        Assert.Equal(gold + 5000, GameData.gold);
        host.Execute("click PurchaseWindow/AnchorCenter/btn_close");

        host.Execute("click BTN-Shop");
        host.Execute("click MonthCardWindow/AnchorCenter/btn_buy");
        PluginResponse.Instance.PurchaseSuc("40070410");
        Assert.Equal(1, GameData.globalData.monthcard_flag);
        Assert.Contains("\"福利卡购买成功\"", host.Show());
        // The month card sets its flag, shows its message and reveals btn_reward.
        Assert.Contains("btn_reward", host.Show());
        host.Execute("click MonthCardWindow/AnchorCenter/btn_close");

        host.Execute("click BTN-First");
        host.Execute("click GiftBagWindow/AnchorCenter/btn_buy");
        PluginResponse.Instance.PurchaseSuc("40060601");
        Assert.Equal(1, GameData.GetPlayerLevel(10003));
        Assert.Equal(diamond + 100, GameData.diamond);
        Assert.False(Play.Opened<GiftBagWindow>());
        // The first-purchase gift grants hero 10003 at level 1 and 100 diamonds, and BornWindow
        // replaces the gift window.
        Assert.True(Play.Opened<BornWindow>());
    }

    [Fact]
    public void RestoreGrantsEachListedPurchaseInTurn()
    {
        GameHost host = Play.ToMain();
        int tili = GameData.globalData.tili;
        // The restored list is split on '#', and each entry is granted in turn after its message
        // is confirmed.
        PluginResponse.Instance.RestorePurchaseSuc("com.kupao.monthcard#com.kupao.supertili");
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.Equal(1, GameData.globalData.monthcard_flag);
        Assert.Equal(0, GameData.globalData.tili_infinite);
        host.Execute("click MessageBox/AnchorCenter/btn_ok");
        Assert.Equal(1, GameData.globalData.tili_infinite);
        // The second entry sets infinite stamina and adds 30 stamina.
        Assert.Equal(tili + 30, GameData.globalData.tili);
    }

    [Fact]
    public void EachWatchedVideoGrantsItsRewardOnceAndAFailedOneChangesNothing()
    {
        GameHost host = Play.ToMain();
        int diamond = GameData.diamond;
        host.Execute("click BTN-GG");
        host.Execute("click btn_watch");
        // Watching grants AdFreeDiamond and logs the ad event.
        Assert.Equal(diamond += AdWindow.AdFreeDiamond, GameData.diamond);
        Assert.True(Play.Logged("DCEvent.onEvent 免费钻石节点请求展示视频广告"));
        host.Execute("click RewardWindow/AnchorCenter/btn_ok");
        PluginResponse.Instance.SendAdRewardFail("0");
        // A failed ad answer changes nothing and leaves btn_watch shown.
        Assert.Equal(diamond, GameData.diamond);
        Assert.Contains("btn_watch", host.Show());
        host.Execute("click AdWindow/AnchorCenter/btn_close");

        int gold = GameData.gold;
        host.Execute("click BTN-Gift");
        host.Execute("click btn_freebox");
        Assert.Equal(gold + 300, GameData.gold);
        // The free box grants 300 gold and 5 diamonds.
        Assert.Equal(diamond + 5, GameData.diamond);

        host.Execute("click btn_kupao");
        host.Execute("wait 1");
        for (int i = 0; i < 3; i++)
        {
            GameData.globalData.tili = 0;
            host.Execute("click btn_start");
            host.Execute("click btn_ads");
            // Each stamina ad sets stamina to AdFreeTili.
            Assert.Equal(MessageBox.AdFreeTili, GameData.globalData.tili);
        }
        // Five videos reach the phone: the diamond ad, the box ad and three stamina ads.
        Assert.Equal(5, PhoneActivity.Calls.Count(c => c == "OnShowReward"));
        GameData.globalData.tili = 0;
        host.Execute("click btn_start");
        // The fourth time without stamina shows the paid offer instead of an ad.
        Assert.Contains("18元购买", host.Show());
    }

    [Fact]
    public void TheDaysAdsRunOutHidingTheirButtonsUntilTheNextDay()
    {
        GameHost host = Play.ToMain();
        for (int i = 0; i < 3; i++)
        {
            // Three refreshes of each counter use up the day's diamond and box ads.
            GameData.globalData.RefleshAdForDiamondFree();
            GameData.globalData.RefleshAdForBoxFree();
        }
        SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
        Assert.DoesNotContain("BTN-GG", host.Show());
        host.Execute("click BTN-Gift");
        Assert.DoesNotContain("btn_freebox", host.Show());
        // Moving the game clock a day ahead brings BTN-GG back.
        Clock.Instance.SetGameTime((int)Clock.Instance.ClientSeconds + 86400);
        SingletonWindow<MainWindow>.Instance.btns_tr.Reflesh();
        Assert.Contains("BTN-GG", host.Show());
    }

    [Fact]
    public void ShareReachesThePhoneAndRewardsTheMainShareOnceADay()
    {
        GameHost host = Play.ToMain();
        int diamond = GameData.diamond;
        host.Execute("click BTN-Share");
        host.Execute("click btn_share");
        Assert.Contains(PhoneActivity.Calls, c => c.StartsWith("OnWechatMoments 英雄跑酷 "));
        Assert.Equal(diamond + 20, GameData.diamond);
        Assert.False(Play.Opened<ShareWindow>());
        // The share closes its window, hides BTN-Share and adds 20 diamonds.
        Assert.DoesNotContain("BTN-Share", host.Show());
        SingletonWindow<ShareWindow>.Instance.Open();
        host.Execute("click btn_share");
        // Sharing again on the same day adds nothing.
        Assert.Equal(diamond + 20, GameData.diamond);
    }

    [Fact]
    public void TopBarPlusButtonsOpenTheShopOnTheirTabOrFirstAConfiguredGift()
    {
        GameHost host = Play.ToMain();
        host.Execute("click AnchorTC/gold/icon");
        Assert.Contains("5000金币", host.Show());
        host.Execute("click AnchorTC/tili/icon");
        Assert.Contains("30仙桃", host.Show());
        // Each plus icon opens the shop on its own tab.
        Assert.DoesNotContain("5000金币", host.Show());
        host.Execute("click ShopWindow/AnchorCenter/btn_close");

        // This setting makes the gold icon open the configured gift before the shop.
        PluginResponse.Instance.ClassifyDefaultInfo("gold=1");
        host.Execute("click AnchorTC/gold/icon");
        Assert.Contains("lb_name \"新手礼包\"", host.Show());
        Assert.False(Play.Opened<ShopWindow>());
        host.Execute("click GiftBagWindow/AnchorCenter/btn_close");
        // Closing the gift opens the shop on the gold tab.
        Assert.Contains("5000金币", host.Show());
        host.Execute("click ShopWindow/AnchorCenter/btn_close");
        host.Execute("click AnchorTC/gold/icon");
        Assert.False(Play.Opened<GiftBagWindow>());
        // After that, the gold icon opens the shop directly.
        Assert.True(Play.Opened<ShopWindow>());
    }

    [Fact]
    public void GiftBagsWaitForTheirLevelAndStopAtTheirDailyQuotaOrOnceBought()
    {
        GameHost host = Play.ToMain();
        host.Execute("click BTN-JiJie");
        // Below level 2 of hero 10001 the gift does not open.
        Assert.False(Play.Opened<GiftBagWindow>());
        GameData.SetPlayerLevel(10001, 2);
        host.Execute("click BTN-JiJie");
        host.Execute("click GiftBagWindow/AnchorCenter/btn_close");
        host.Execute("click BTN-JiJie");
        // Closing the gift does not stop it from opening again.
        Assert.True(Play.Opened<GiftBagWindow>());
        int gold = GameData.gold;
        host.Execute("click GiftBagWindow/AnchorCenter/btn_buy");
        PluginResponse.Instance.PurchaseSuc("40060602");
        Assert.Equal(gold + 10000, GameData.gold);
        host.Execute("click BTN-JiJie");
        // Once bought, the gift does not open again.
        Assert.False(Play.Opened<GiftBagWindow>());
        host.Execute("click BTN-First");
        host.Execute("click GiftBagWindow/AnchorCenter/btn_close");
        host.Execute("click BTN-First");
        // BTN-First opens once, and after it is closed it does not open again.
        Assert.False(Play.Opened<GiftBagWindow>());
    }

    [Fact]
    public void BoughtOnceOffersLeaveTheShopAndSuperStaminaMakesStaminaInfinite()
    {
        GameHost host = Play.ToMain();
        host.Execute("click AnchorTC/tili/icon");
        host.Execute("click 40060403");
        PluginResponse.Instance.PurchaseSuc("40060403");
        Assert.Contains("num \"无限\"", host.Show());
        Assert.Contains("30仙桃", host.Show());
        Assert.DoesNotContain("40060403", host.Show());
        // Super stamina shows the stamina as infinite and removes the offer from the shop.
        Assert.DoesNotContain("无限体力", host.Show());
    }

    [Fact]
    public void MonthCardRewardIsTakenOnceADay()
    {
        GameHost host = Play.ToMain();
        GameData.globalData.monthcard_flag = 1;
        host.Execute("click BTN-Shop");
        int diamond = GameData.diamond;
        host.Execute("click btn_reward");
        // The month card reward adds 300 diamonds and hides its button.
        Assert.Equal(diamond + 300, GameData.diamond);
        Assert.DoesNotContain("btn_reward", host.Show());
        // Moving the reward timestamp back a day makes the reward available again.
        GameData.globalData.monthcard_reward_timestamp -= 86400;
        host.Execute("click MonthCardWindow/AnchorCenter/btn_close");
        host.Execute("click BTN-Shop");
        Assert.Contains("btn_reward", host.Show());
    }
}
