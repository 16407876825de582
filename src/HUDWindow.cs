/*
 * Each frame, the HUD writes the run's score and coins from KupaoData and the hp and skill casts
 * from Player. A tap on the drag area attacks, and a horizontal swipe turns a lane. Revives and
 * extra skill casts are sold through ShopWindow.Buy with their own purchase ids. The results come
 * back through the public callbacks: a revive purchase continues the run, a skill purchase adds
 * casts, and a failed purchase or video shows the revive dialog again.
 */
using UnityEngine;

/// <summary>
/// The run's HUD: score, coins and hp, swipes to change lane, and the revive dialog when hp
/// reaches 0: revive by an ad or a purchase, or give up and end the run.
/// </summary>
public class HUDWindow : SingletonWindow<HUDWindow>
{
    /// <summary>
    /// Purchase table ids: one for a revive and one for extra skill casts.
    /// </summary>
    private const int RevivePurchaseId = 40060801;
    private const int SkillPurchaseId = 40060802;

    public HUDWindow()
        : base(WindowDef.LayerType.Menu1)
    {
    }

    public override string Bundle { get { return "HUDWindow"; } }

    public class ReviveDialog
    {
        private GameObject m_root;
        private GameObject m_btnFree;

        public ReviveDialog(GameObject root)
        {
            m_root = root;
            m_btnFree = Utils.Find(root, "btn_free");
            UIEventListener.Get(m_btnFree).onClick = OnClickFree;
            UIEventListener.Get(Utils.Find(root, "btn_buy")).onClick = OnClickBuy;
            UIEventListener.Get(Utils.Find(root, "btn_giveup")).onClick = OnClickGiveUp;
            // price / 100 is shown as the amount, so a price of 600 shows "6元".
            Utils.Find<UILabel>(root, "btn_buy/Label").text = string.Format("{0}元", ConfigPurchaseDataMgr.Get(RevivePurchaseId).price / 100);
        }

        /// <summary>
        /// The free revive is offered while a video is loaded.
        /// </summary>
        public void Show(bool show)
        {
            m_root.SetActive(show);
            // The free button is re-checked on every Show, even Show(false), so it only appears
            // when a video is ready at that moment.
            m_btnFree.SetActive(PluginRequest.Instance.IsAdsReady());
        }

        private void OnClickFree(GameObject go)
        {
            AudioManager.PlayBtnClickSnd();
            // The reward type is set before the video is requested, naming what this video pays
            // for.
            PluginResponse.Instance.curAdRewardType = PluginResponse.AdRewardType.Type_FreeRevive;
            PluginRequest.Instance.OnShowReward();
        }

        private void OnClickBuy(GameObject go)
        {
            AudioManager.PlayBtnClickSnd();
            ShopWindow.Buy(ConfigPurchaseDataMgr.Get(RevivePurchaseId), PluginResponse.PurchaseAction.Action_Revive);
        }

        private void OnClickGiveUp(GameObject go)
        {
            AudioManager.PlayBtnClickSnd();
            // Giving up hides the dialog and then ends the run through Over.
            Show(false);
            Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().Over();
        }

        public void RewardForFreeRevive()
        {
            PluginRequest.Instance.OnFreeRevive();
        }

        public void RewardForFreeReviveFail()
        {
            // A failed video shows the dialog again so the player can choose another way.
            Show(true);
        }
    }

    public ReviveDialog reviveDlg;

    /// <summary>
    /// Set while the run moves between stages; piece triggers are ignored then.
    /// </summary>
    public bool isTransition;

    private UILabel m_score;
    private UILabel m_coins;
    private UILabel m_hp;
    private Vector3 m_dragStartPos;
    private GameObject m_btnSkill;
    private UILabel m_skillNum;
    private UILabel m_skillCd;
    private GameObject m_bossWin;

    protected override void OnStart()
    {
        base.OnStart();
        m_score = Find<UILabel>("AnchorTop/lb_score");
        m_coins = Find<UILabel>("AnchorTop/lb_coins");
        m_hp = Find<UILabel>("AnchorTop/lb_hp");
        reviveDlg = new ReviveDialog(Find("AnchorCenter/revive"));
        // The drag area has three handlers: drag start and drag end measure a swipe, and a click
        // attacks.
        Register("AnchorCenter/drag").onDragStart = OnDragStart;
        Register("AnchorCenter/drag").onDragEnd = OnDragEnd;
        Register("AnchorCenter/drag").onClick = OnClickDrag;
        m_btnSkill = Find("AnchorBottom/btn_skill");
        Register(m_btnSkill).onClick = OnClickSkill;
        m_skillNum = Find<UILabel>("AnchorBottom/btn_skill/lb_num");
        m_skillCd = Find<UILabel>("AnchorBottom/btn_skill/lb_cd");
        m_bossWin = Find("AnchorCenter/boss_win");
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
            m_btnSkill.SetActive(Player.Instance.skill != null);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        m_score.text = Singleton<KupaoData>.Instance.GetTotalScore().ToString();
        m_coins.text = Singleton<KupaoData>.Instance.GetTotalCoins().ToString();
        m_hp.text = Player.Instance.hp.ToString();
        Skill skill = Player.Instance.skill;
        if (skill != null)
        {
            m_skillNum.text = Player.Instance.skillTimes.ToString();
            // The cooldown is rounded up (2.1 seconds shows "3") and left empty outside the
            // cooldown.
            m_skillCd.text = skill.isCD ? Mathf.CeilToInt(skill.cdSeconds).ToString() : string.Empty;
        }
    }

    /// <summary>
    /// A tap attacks.
    /// </summary>
    private void OnClickDrag(GameObject go)
    {
        Player.Instance.Attack();
    }

    /// <summary>
    /// Casts the hero's skill out of its cooldown while casts are left; with none left, offers more.
    /// </summary>
    private void OnClickSkill(GameObject go)
    {
        AudioManager.PlayBtnClickSnd();
        Player player = Player.Instance;
        // No cast and no purchase offer during a cooldown or once hp is 0 or below.
        if (player.skill.isCD || player.hp <= 0)
            return;

        // With no casts left, the skill purchase is offered instead; RewardForPurchase adds the
        // bought casts later.
        if (player.skillTimes <= 0)
        {
            ShopWindow.Buy(ConfigPurchaseDataMgr.Get(SkillPurchaseId), PluginResponse.PurchaseAction.Action_BuySkill);
            return;
        }

        --player.skillTimes;
        // Counts the casts used in this run's KupaoData, which is reset when a run is entered.
        ++Singleton<KupaoData>.Instance.numSkillTimes;
        player.skill.Cast();
    }

    private void OnDragStart(GameObject go)
    {
        m_dragStartPos = Input.mousePosition;
    }

    /// <summary>
    /// A swipe of more than 20 pixels moves one lane its way.
    /// </summary>
    private void OnDragEnd(GameObject go)
    {
        float dragX = Input.mousePosition.x - m_dragStartPos.x;
        // Only horizontal movement counts, and it must be over 20 pixels: +25 gives Turn(1), -30
        // gives Turn(-1), and 15 does nothing.
        if (Mathf.Abs(dragX) > 20)
            Player.Instance.Turn(dragX > 0 ? 1 : -1);
    }

    public void OnBossWin()
    {
        m_bossWin.SetActive(true);
        // The banner hides after 3 seconds of scaled time, so it stays up while Time.timeScale is
        // 0.
        StartCoroutine(HideBossWin());
    }

    private System.Collections.IEnumerator HideBossWin()
    {
        yield return new WaitForSeconds(3);
        m_bossWin.SetActive(false);
    }

    public void PurchaseForReviveFail()
    {
        // A failed revive purchase shows the dialog again.
        reviveDlg.Show(true);
    }

    public void ReviveForPurchase(ConfigPurchaseData data)
    {
        // The purchase data is not read; a revive only continues the run.
        Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>().ReviveContinuePlay();
    }

    public void RewardForPurchase(ConfigPurchaseData data)
    {
        // Adds the purchase's first item count to the remaining casts.
        Player.Instance.skillTimes += data.GetFirstItemNum();
    }
}
